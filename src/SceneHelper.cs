/*
 * Sets a Unity layer on a transform and, recursively, on all of its descendants, mapping a small
 * code to one of four named layers.
 */
using UnityEngine;

/// <summary>
/// 场景底最的管理器
/// </summary>
public class SceneHelper
{
    /// <summary>
    /// Layer numbers are looked up once, in the static initializer; NameToLayer returns -1 for a
    /// layer name the project does not define.
    /// </summary>
    static int Layer2d = LayerMask.NameToLayer("2d");
    static int Layer3d = LayerMask.NameToLayer("3d");
    static int LayerHide = LayerMask.NameToLayer("hide");
    static int LayerOther = LayerMask.NameToLayer("other");
    public static void SetLayer(Transform transform, int layer)
    {
        // Code 2 maps to "2d", 3 to "3d" and 4 to "other"; any other code, including 0 and 1, maps
        // to "hide".
        int newLayer = LayerHide;
        if (layer == 2)
        {
            newLayer = Layer2d;
        }
        else if (layer == 3)
        {
            newLayer = Layer3d;
        }
        else if (layer == 4)
        {
            newLayer = LayerOther;
        }
        transform.gameObject.layer = newLayer;

        int childcount = transform.GetChildCount();
        if (childcount > 0)
        {

            for (int i = 0; i < childcount; i++)
            {
                SetLayer(transform.GetChild(i), layer);
            }
        }
    }

}
