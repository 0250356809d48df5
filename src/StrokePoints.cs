/*
 * Holds the ordered point numbers of one stroke and tracks progress with a 1-based PointIndex: the
 * current point is the PointIndex-th entry and the target is the one after it. Each touched point
 * is also logged once, in first-touch order, and Score compares that log position by position with
 * the stroke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StrokePoints : List<int>{

    int PointIndex = 1;
    List<int> strokeOrder = new List<int>();

    public StrokePoints(List<int> list):base(){
        this.AddRange(list);
    }

    public int SetPointIndex{
        get{ return PointIndex; }
        set{
            PointIndex = value;
            // Reading TargetPoint discards the value but still indexes the list, so a stroke with
            // no points throws here.
            _ = TargetPoint;
        }
    }

    /// <summary>
    /// Set-only: logs a touched point's Index once, so a repeat keeps its first position.
    /// </summary>
    public LetterPoint SetStrokeOrder{
        set{
            if (!strokeOrder.Contains(value.Index)){
                strokeOrder.Add(value.Index);
            }
        }
    }

    /// <summary>
    /// Counts positions where the log matches the stroke, over stroke length: stroke 3,5,7 with log
    /// 3,7,5 scores 1/3; a shorter log counts missing positions as misses.
    /// </summary>
    public float Score{
        get{
            float score = 0;
            int currentStroke = 0;
            foreach (int s in this){
                if (currentStroke >= strokeOrder.Count){
                    break;
                }
                if (strokeOrder[currentStroke++] == s){
                    score++;
                }
            }
            return score / this.Count;
        }
    }

    public void Reset(){
        this.SetPointIndex = 1;
        strokeOrder.Clear();
    }

    /// <summary>
    /// PointIndex starts at 1, so a three-point stroke is complete once it reaches 4.
    /// </summary>
    public bool Complete{
        get{
            return PointIndex > this.Count;
        }
    }

    public int CurrentPoint{
        get{
            // Clamps to Count and shifts to 0-based, so PointIndex 1 gives the first point and any
            // index past the end gives the last.
            int i = PointIndex > this.Count ? this.Count : PointIndex;
            i = i == 0 ? i : i - 1;
            return this[i];
        }
    }

    public bool IsLastTarget{
        get{
            return PointIndex >= this.Count;
        }
    }

    public string CurrentPointName{
        get{
            return "Point" + CurrentPoint;
        }
    }

    public int TargetPoint{
        get{
            // For points 3,5,7, PointIndex 1 gives 5, and 2 or more gives 7.
            int i = PointIndex + 1;
            if (i > this.Count){
                i = this.Count;
            }

            return this[i - 1];

        }
    }

    public string TargetPointName{
        get{
            return "Point" + TargetPoint;
        }
    }

    public LetterPoint CurrentLetterPoint(Dictionary<string,LetterPoint> letterPointsDict){
        return letterPointsDict[CurrentPointName];
    }

    public LetterPoint TargetLetterPoint(Dictionary<string, LetterPoint> letterPointsDict)
    {
        return letterPointsDict[TargetPointName];
    }

    public Vector3 StrokeDirection(Dictionary<string, LetterPoint> letterPointsDict){
       return TargetLetterPoint(letterPointsDict).transform.position - CurrentLetterPoint(letterPointsDict).transform.position;
    }

    public float StrokeDirection2D(Dictionary<string, LetterPoint> letterPointsDict){
        // Stroke angle in degrees snapped to the nearest 45: a direction of (1, 0.9) is about 42°
        // and gives 45.
        return Mathf.Round(Mathf.Atan2(StrokeDirection(letterPointsDict).y, StrokeDirection(letterPointsDict).x) * Mathf.Rad2Deg / 45f) * 45f;
    }
}
