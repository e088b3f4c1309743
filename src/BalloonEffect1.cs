/*
 * Makes an object drift back and forth around its starting world position. It moves at most 40
 * units sideways and 20 up or down, at a random per-frame speed chosen in Awake.
 */
using System;
using UnityEngine;

public class BalloonEffect1 : MonoBehaviour
{
    private float offsetX;
    private float offsetY;
    private float speedX;
    private float speedY;
    private Vector3 initPosition;

    void Awake()
    {
        this.initPosition = base.transform.position;
        this.offsetX = 0f;
        this.offsetY = 0f;
        // 0.6 times a value from 0.01 to 0.02 gives 0.006 to 0.012 units per frame, not scaled by
        // frame time.
        this.speedX = 0.6f*(0.01f + UnityEngine.Random.value * 0.01f);
        this.speedY = 0.6f*(0.01f + UnityEngine.Random.value * 0.01f);
    }


    void Update()
    {
        this.offsetX += this.speedX;
        // Past the limit, the step is undone and the direction flips, so the offset stays within
        // ±40 (±20 for Y).
        if (Mathf.Abs(this.offsetX) > 40f)
        {
            this.offsetX -= this.speedX;
            this.speedX *= -1f;
        }

        offsetY += speedY;
        if (Mathf.Abs(this.offsetY) > 20f)
        {
            this.offsetY -= this.speedY;
            this.speedY *= -1f;
        }
        base.transform.position = new Vector3(this.initPosition.x + this.offsetX, this.initPosition.y + this.offsetY, this.initPosition.z);
    }
}
