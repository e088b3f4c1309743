/*
 * Stand-in for NGUI's scrolling: UIScrollView (the scrolled panel) and UIDragScrollView (a child
 * that drags it). The game only wires them together; no scrolling is simulated.
 */
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
