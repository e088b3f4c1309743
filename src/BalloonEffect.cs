/*
 * Records a balloon's starting local position and picks a random drift speed per axis, from 0.0005
 * to 0.001. SetInitPosition moves the balloon to a given local position. Update is empty, so the
 * balloon stays where it is placed.
 */
using System;
using UnityEngine;

public class BalloonEffect : MonoBehaviour
{
    private float offsetX;
    private float offsetY;
    private float speedX;
    private float speedY;
    private Vector3 initPosition;

    void Awake()
    {
        this.initPosition = base.transform.localPosition;
        this.offsetX = 0f;
        this.offsetY = 0f;
        this.speedX = 0.0005f + UnityEngine.Random.value * 0.0005f;
        this.speedY = 0.0005f + UnityEngine.Random.value * 0.0005f;
    }


    public void SetInitPosition(float x, float y, float z)
    {
        this.initPosition = new Vector3(x, y, z);
        base.transform.localPosition = this.initPosition;
    }


    void Update()
    {
    }
}
