// Stand-in for iRDS's IRDSSoundController (the car sounds; plain, no audio device): keeps the master volume and prints it.
using System;
using UnityEngine;

public class IRDSSoundController : MonoBehaviour
{
    float _masterVolume = 1f;

    public float masterVolume
    {
        get { return _masterVolume; }
        set
        {
            _masterVolume = value;
            Console.WriteLine("audio: car sound volume " + value);
        }
    }
}
