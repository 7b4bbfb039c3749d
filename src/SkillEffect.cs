/*
 * Turns three particle effects on and off. Start caches the emission module of the overtake, speed
 * and slowdown systems, and each Start/End method pair flips one module's enabled flag, first
 * logging the change when debug is set.
 */
using UnityEngine;
using UnityEngine.AI;

public class SkillEffect : MonoBehaviour {

    public ParticleSystem overtake , speed, slowdown;
    /// <summary>
    /// Emission modules are handles onto their particle systems, so enabling a cached copy changes
    /// the live system; Start must have run before any Start/End call.
    /// </summary>
    private ParticleSystem.EmissionModule overtakeEmit, speedEmit, slowEmit;//Used to turn on effects.
    public float rotationSpeed;
    public bool rotate;
    public Vector3 rotationAmount;

    public bool debug;
    public enum effects{overtake,speed};
	// Use this for initialization
	void Start () {
        speedEmit = speed.emission;
        overtakeEmit = overtake.emission;
        slowEmit = slowdown.emission;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        
	}
    public void StartOvertake() {
        if (debug) {
            Debug.Log("overtake effect enabled");
        }
        overtakeEmit.enabled = true;

    }

    public void EndOvertake() {
        if (debug) {
            Debug.Log("overtake effect disabled");
        }
        overtakeEmit.enabled = false;
    }


    public void StartSpeed() {
        if (debug) {
            Debug.Log("speed effect enabled");
        }
        speedEmit.enabled = true;
    }

    public void EndSpeed() {
        if (debug) {
            Debug.Log("speed effect disabled");
        }
        speedEmit.enabled = false;
    }

    public void StartSlowdown() {
        if (debug) {
            Debug.Log("slowdown effect enabled");
        }
        slowEmit.enabled = true;
    }

    public void EndSlowdown() {
        if (debug) {
            Debug.Log("slowdown effect disabled");
        }
        slowEmit.enabled = false;
    }

}
