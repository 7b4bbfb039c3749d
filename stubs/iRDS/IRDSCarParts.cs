// Stand-in for iRDS's car parts (plain, no physics): IRDSWheel, IRDSCarControllInput, IRDSWing,
// IRDSAerodynamicResistance keep their values; IRDSCheckPoints and IRDSMarker are field types only.
using UnityEngine;

public class IRDSWheel : MonoBehaviour
{
    public float grip = 1f;
    public float brakeFrictionTorque = 1500f;

    public float GetGrip() => grip;
    public void SetGrip(float v) => grip = v;
    public void SetBrakeFrictionTorque(float v) => brakeFrictionTorque = v;
}

public class IRDSCarControllInput : MonoBehaviour
{
    public float throttleInput;
    public float brakeInput;

    public void setThrottleInput(float v) => throttleInput = v;
    public void setBrakeInput(float v) => brakeInput = v;
    public IRDSWing[] GetWings() => GetComponentsInChildren<IRDSWing>();
}

public class IRDSWing : MonoBehaviour
{
    public float area = 1f;
}

public class IRDSAerodynamicResistance : MonoBehaviour
{
    public Vector3 coefficients = new Vector3(0f, 0f, 0.3f);

    public Vector3 GetCoefficients() => coefficients;
    public void SetCoefficients(Vector3 v) => coefficients = v;
}

public class IRDSCheckPoints : MonoBehaviour { }

public class IRDSMarker : MonoBehaviour { }
