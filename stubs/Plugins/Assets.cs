// Stand-ins for the bought assets, not the assets: the bike physics (controlHub and
// keyboardControls: their fields only, no physics), the camera follow (SmoothFollow: its fields
// only) and the minimap (bl_MiniMap, and bl_MiniMapItem, which prints its icon shown or hidden).
using UnityEngine;

public class controlHub : MonoBehaviour
{
    public bool crashed, reverse, rearBrakeOn, inStunt, autoStunt;
    public float bikeSpeed, Vertical, Horizontal;
}

public class keyboardControls : MonoBehaviour
{
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    bool hidden;

    public void HideItem() => Show(false);

    public void ShowItem() => Show(true);

    void Show(bool shown)
    {
        if (hidden != shown)
            return;
        hidden = !shown;
        Engine.Print("[map] " + name + (shown ? " icon shown" : " icon hidden"));
    }
}

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float height = 5f;
    }
}
