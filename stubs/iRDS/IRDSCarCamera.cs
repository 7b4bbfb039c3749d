// Stand-in for iRDS's IRDSCarCamera (plain, no rendering): keeps the car it follows.
using UnityEngine;

public class IRDSCarCamera : MonoBehaviour
{
    public Transform target;

    /// <summary>Follows the car whose inputs have this instance id.</summary>
    public void changeTarget(int carInputsId)
    {
        foreach (var car in FindObjectsOfType<IRDSCarControllerAI>())
            if (car.GetCarInputs() != null && car.GetCarInputs().GetInstanceID() == carInputsId)
                target = car.transform;
    }
}
