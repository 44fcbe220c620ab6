/*
 * Base contract for every timeline-driven pitch object: reset, pause, resume, state snapshots and
 * visibility.
 */
using UnityEngine;

//Object to be displayed on the pitch
public abstract class PitchObject : MonoBehaviour {

    public int id { get; set; }
    public abstract void Reset();
    public abstract void Pause();
    public abstract void Resume();
    public abstract void SaveState();
    public abstract void RestoreStateLast();
    public abstract void show();
    public abstract void hide();
}
