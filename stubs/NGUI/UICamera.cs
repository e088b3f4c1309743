/*
 * Stand-in for NGUI's UICamera, the component on the camera that draws the interface. The game
 * asks it only for that camera; taps reach objects as the OnClick message, sent by the host.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    /* The camera of the first enabled UICamera, else Camera.main. */
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera ui in list)
            {
                if (ui != null && ui.enabled && ui.gameObject.activeInHierarchy)
                {
                    Camera cam = ui.GetComponent<Camera>();
                    if (cam != null)
                    {
                        return cam;
                    }
                }
            }
            return Camera.main;
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }
}
