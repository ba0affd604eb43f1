// A stand-in for the on-screen indicator (HUD) asset, not the asset itself: it keeps the entries
// that the scripts set and draws nothing.
using UnityEngine;

public class bl_HudManager : MonoBehaviour
{
    public static bl_HudManager instance;

    public HudEntry[] Huds;

    /// <summary>
    /// One indicator: its text, the object it points at, and whether it is hidden.
    /// </summary>
    public class HudEntry
    {
        public string m_Text;
        public Transform m_Target;
        public bool Hide;
    }

    void Awake()
    {
        instance = this;
    }
}
