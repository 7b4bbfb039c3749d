// Stand-in for the SetLightmapsManually lightmap script (plain, no rendering): keeps whether its lightmaps were applied.
using UnityEngine;

public class SetLightmapsManually : MonoBehaviour
{
    public bool arrayEnabled;
    public bool setEnabled;

    public void enableLightmapArray() { arrayEnabled = true; }

    public void enableLightmapSet() { setEnabled = true; }
}
