/*
 * Holds serializable sprite-animation settings; at the default 6 frames per second, each frame
 * lasts one sixth of a second.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationStrip
{
    public string Name = "anim";
    public int FramesPerSecond = 6;
    public int LoopToFrame = 0;
    public int MaxLoops;
    public Sprite[] Cels;

    public float FrameDuration { get { return 1 / (float)FramesPerSecond; } }
}
