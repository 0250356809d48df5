/*
 * Lets the player draw a freehand stroke inside the parent rectangle with one touch or the left
 * mouse button, and plays a looping brush sound while the pointer is held down. Update turns each
 * frame's pointer position into the parent's local space. A press inside the rectangle starts
 * drawing and the sound, and releasing stops both. Draw adds the position to pointsList and hands
 * the points to the UILineRenderer. Delete and a right-click in the editor clear the stroke. The
 * segment helpers at the end test a stroke's segments against its newest one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using com.zenverio;

[RequireComponent(typeof(UILineRenderer))]
public class DrawLine : MonoBehaviour
{
    private UILineRenderer line;
    private bool isMousePressed;
    public List<Vector2> pointsList;
    public CanvasScaler canvasScaler;
    public RectTransform letterContainer;
    private RectTransform parent;
    private Coroutine ChangePitchUpRef;

    /// <summary>
    /// Read once when the component is created. Only iOS, Android and the Windows editor get any
    /// input handling, so on other platforms nothing can be drawn.
    /// </summary>
    private RuntimePlatform platform = Application.platform;

    private void Awake()
    {
        isMousePressed = false;
        pointsList = new List<Vector2>();

        line = GetComponent<UILineRenderer>();
        // Saturation and value of 1 give a fully saturated colour with a random hue.
        line.color = RandomColor(1f, 1f);
        parent = transform.parent as RectTransform;
    }
    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android) // ios or android
        {
            if (Input.touchCount > 0)
            {

                Vector2 pos = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
                // Converts the point into parent's local space, where Contains and Draw expect it.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, pos, Camera.main, out pos);



                // If the first finger lifts while another finger is down and the point is inside,
                // the stroke is cleared. The check below for the Ended phase then still stops the
                // sound.
                if (Input.GetTouch(0).phase == TouchPhase.Ended && Input.touchCount > 1)
                {
                    if (parent.rect.Contains(pos))
                    {

                        Delete();
                    }
                }
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    if (parent.rect.Contains(pos))
                    {
                        isMousePressed = true;
                        startSound();
                    }
                }
                
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    isMousePressed = false;
                    stopSound();
                }
                if (isMousePressed)
                {
                    if (parent.rect.Contains(pos))
                    {
                        Draw(pos);
                    }
                }
            }
        }
        else if (platform == RuntimePlatform.WindowsEditor) // editor
        {
            Vector2 pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, pos, Camera.main, out pos);
            if (Input.GetMouseButtonDown(1))
            {
                if (parent.rect.Contains(pos))
                {
                    // Right-click clears the stroke the same way Delete does, but it leaves
                    // isMousePressed unchanged.
                    pointsList.RemoveRange(0, pointsList.Count);
                    line.Points = pointsList.ToArray();
                    line.SetAllDirty();
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                if (parent.rect.Contains(pos))
                {
                    isMousePressed = true;
                    startSound();
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                stopSound();
                isMousePressed = false;
            }
            if (isMousePressed)
            {
                if (parent.rect.Contains(pos))
                {
                    Draw(pos);
                }
            }
        }
        
    }

    // draws a path from point to point
    void Draw(Vector3 pos)
    {
        // Moves the point from the rectangle's centre-based local space to offsets from its
        // bottom-left corner. For example, with xMin -200, yMin -100 and local (50,20), the stored
        // point is (250,120).
        pos = new Vector2(pos.x - parent.rect.xMin, pos.y - parent.rect.yMin);
        // Skips any point already in the list, such as when the pointer stays still across frames,
        // so the line is not rebuilt for nothing.
        if (!pointsList.Contains(pos))
        {
            pointsList.Add(pos);
            line.Points = pointsList.ToArray();
            line.SetAllDirty();
        }
    }

    void startSound()
    {
        SoundManager.playSound("brush", GameController.instance.WritingAudioSource, true, false, 1f, true, 1f);
        // The handle is kept so stopSound can stop this coroutine.
        ChangePitchUpRef = StartCoroutine(SoundManager.changePitchUp(GameController.instance.WritingAudioSource, 0.3f));

    }

    void stopSound()
    {
        SoundManager.stopSound(GameController.instance.WritingAudioSource);
        if (ChangePitchUpRef != null)
        {
            StopCoroutine(ChangePitchUpRef);
            ChangePitchUpRef = null;
        }
        // Sets the shared audio source back to normal pitch once the pitch coroutine is stopped,
        // before the next stroke starts.
        GameController.instance.WritingAudioSource.pitch = 1f;
    }

    public void Delete()
    {
        pointsList.RemoveRange(0, pointsList.Count);
        line.Points = pointsList.ToArray();
        line.SetAllDirty();
        isMousePressed = false;
    }

    public static Color RandomColor(float s = 1.0f, float v = 1.0f)
    {
        float h = UnityEngine.Random.Range(0.0f, 1.0f);
        return Color.HSVToRGB(h, s, v);
    }

    bool isLineCollide()
    {
        // The newest segment is the last two points, and it is compared with the earlier segments
        // stored in l1List.
        if (pointsList.Count < 2)
            return false;
        int count = pointsList.Count - 1;
        myLine[] l1List = new myLine[count];
        if (count > 1)
        {

            for (int i = 0; i < count; i++)
            {
                l1List[i].StartPoint = pointsList[i];
                l1List[i].EndPoint = pointsList[i + 1];
            }

        }
        for (int i = 0; i < count - 1; i++)
        {
            myLine l1;
            l1.StartPoint = pointsList[pointsList.Count - 2];
            l1.EndPoint = pointsList[pointsList.Count - 1];
            if (isLinesIntersect(l1List[i], l1))
            {
                return true;
            }
        }
        return false;
    }
    bool checkPoints(Vector3 pointA, Vector3 pointB)
    {
        return (pointA.x == pointB.x) && (pointA.y == pointB.y);
    }

    private bool isLinesIntersect(myLine L1, myLine L2)
    {

        // Segments that share an endpoint, such as neighbouring segments of the stroke, are never
        // counted as intersecting.
        if (checkPoints(L1.StartPoint, L2.StartPoint) || checkPoints(L1.StartPoint, L2.EndPoint) || checkPoints(L1.EndPoint, L2.StartPoint) || checkPoints(L1.EndPoint, L2.EndPoint))
        {
            return false;
        }
        // True when the two segments' bounding boxes overlap on both axes. Touching edges count as
        // overlap.
        return Mathf.Max(L1.StartPoint.x, L1.EndPoint.x) >= Mathf.Min(L2.StartPoint.x, L2.EndPoint.x) &&
            Mathf.Max(L2.StartPoint.x, L2.EndPoint.x) >= Mathf.Min(L1.StartPoint.x, L1.EndPoint.x) &&
            Mathf.Max(L1.StartPoint.y, L1.EndPoint.y) >= Mathf.Min(L2.StartPoint.y, L2.EndPoint.y) &&
            Mathf.Max(L2.StartPoint.y, L2.EndPoint.y) >= Mathf.Min(L1.StartPoint.y, L1.EndPoint.y);

    }

    struct myLine
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }
}
