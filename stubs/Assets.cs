// Stand-ins for the two Unity assets the scripts use, plain replacements written from their callers:
// NGUI's slider and scroll bar, and ZenFulcrum's TrackCart.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    /// <summary>0 to 1.</summary>
    public float value;
}

public class UIScrollBar : MonoBehaviour
{
    /// <summary>0 to 1.</summary>
    public float value;
}

namespace ZenFulcrum.Track
{
    public class TrackCart : MonoBehaviour
    {
        /// <summary>The cart's speed along the track, in units a second.</summary>
        public static float movementvalue;

        void Update()
        {
            transform.Translate(Vector3.forward * movementvalue * Time.deltaTime);
        }
    }
}
