/*
 * Sequences a letter's strokes: Check advances the current stroke when the touched point matches
 * its expected point, moves to the next stroke when one finishes, and marks the letter Complete
 * after the last. Score averages the strokes' order scores and Reset rewinds every stroke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Strokes : List<StrokePoints>{

    public int CurrentIndex;
    public bool Complete;

    public Strokes() : base(){
        
    }

    public StrokePoints StrokePoints{
        get{
            return this[CurrentIndex];
        }
    }

    public bool Check(LetterPoint touchedPoint, Dictionary<string, LetterPoint> letterPointsDict){
        // The touch is logged before any check, so wrong touches, and touches after completion,
        // still affect the current stroke's Score.
        this.StrokePoints.SetStrokeOrder = touchedPoint;
        if (Complete){
            return false;
        }
        if (touchedPoint.name == this.StrokePoints.CurrentLetterPoint(letterPointsDict).name){
            this.StrokePoints.SetPointIndex++;
            if (this.StrokePoints.Complete){
                CurrentIndex++;
                if (CurrentIndex >= this.Count){
                    Complete = true;
                    // Holds CurrentIndex on the last stroke so the StrokePoints property keeps a
                    // valid index.
                    CurrentIndex = this.Count - 1;
                } else{
                    // Marks the new stroke's points untouched again before it is traced.
                    foreach (int p in this.StrokePoints){
                        letterPointsDict["Point" + p].IsTouched = false;
                    }
                }
            }
            return true;
        } else{
            return false;
        }
    }

    /// <summary>
    /// Mean of the per-stroke scores, each a fraction of 0 to 1.
    /// </summary>
    public float Score{
        get{
            float score = 0;
            foreach (StrokePoints sp in this){
                score += sp.Score;
            }
            return score / this.Count;
        }
    }

    public void Reset(){
        CurrentIndex = 0;
        Complete = false;
        foreach (StrokePoints sp in this){
            sp.Reset();
        }
    }
}
