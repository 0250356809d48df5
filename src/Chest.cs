/*
 * A chest that pulses its scale and rocks about its x axis with looping LeanTween tweens while
 * enabled. When touched, it stops those tweens and plays its animation with a creak and particles.
 * After the clip's length it plays a second sound and particles, then hides itself and its parent
 * two seconds later. Show and Close only toggle the active state, which triggers OnEnable and
 * OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chest : MonoBehaviour
{
    public Animation ChestAnimation;
    public ParticleSystem particleSystem1, particleSystem2;
    public AudioSource audioSource;
    /// <summary>
    /// Captured in Awake, before any tween runs, so OnEnable can restore it.
    /// </summary>
    Vector3 baseScale;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    void OnEnable()
    {
        if(ChestAnimation!=null)
        ChestAnimation.Play();
        // Stops the animation after a tenth of a second, leaving the pose at the frame reached by
        // then.
        LeanTween.delayedCall(0.1f, () => {
            if (ChestAnimation != null)
                ChestAnimation.Stop();
        });
        // Reset the scale and angle first, because disabling or touching cancels the pulse and
        // rocking mid-swing and the next swing is relative to wherever it stopped.
        transform.localScale = baseScale;
        LeanTween.scale(this.gameObject, new Vector3(41.05f, 41.1f, 41), 0.3f).setLoopPingPong();
        transform.eulerAngles = Vector3.zero;
        LeanTween.rotateAround(this.gameObject, Vector3.right, -10, 0.5f).setLoopPingPong();
    }

    void OnDisable()
    {
        LeanTween.cancel(this.gameObject);
    }

    void Touched()
    {
        print("chest touched");
        ChestAnimation.Play();
        LeanTween.cancel(this.gameObject);
        particleSystem1.Play();
        com.zenverio.SoundManager.playSound("creak", audioSource, false, false, 1f, true, 1f);
        // Waits the full clip length so the second burst follows the animation.
        LeanTween.delayedCall(ChestAnimation.clip.length, () => {
            com.zenverio.SoundManager.playSound("fire_crackers", audioSource, false, false, 1f, true, 1f);
            particleSystem2.Play();
            particleSystem1.Play();
            ChestAnimation.Stop();
            // Requires a parent, since transform.parent is dereferenced.
            LeanTween.delayedCall(2, () => {
                this.gameObject.SetActive(false);
                this.transform.parent.gameObject.SetActive(false);
            });
           
        });
      
    }


    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }


}
