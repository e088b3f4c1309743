/*
 * The shooting core on the player: takes the touches, raises the gun, aims, fires the bullet
 * and scores where it lands; also plays the computer opponent's shots, holds the equipped
 * gun, bullet and one-shot parts, the balloons left and the current target.
 */
// Behaviour comes with issue [shooting]
using UnityEngine;

public class PlayerAiming : MonoBehaviour
{
    public UISprite spriteTimeCountingDown_add;
    public UISprite spriteTimeCountingDownVs_add;
    public Transform arrowTransform;
    public Transform curTargetTransform;

    public static PlayerAiming Instance()
    {
        return null;
    }

    public GunInfoMgr getGunInfoMgr()
    {
        return null;
    }

    public void Init()
    {
    }

    public void Reset()
    {
    }

    public void InitSomeTargets()
    {
    }

    public void HandleTouchEvent()
    {
    }

    public void ChangeBowIndex(int bowIndex)
    {
    }

    public void ChangeArrowIndex(int arrowIndex)
    {
    }

    public Vector3 GetTargetAimPosition()
    {
        return Vector3.zero;
    }

    public Vector3 GetFlyingStartPosition()
    {
        return Vector3.zero;
    }

    public Vector3 GetFlyingEndPosition()
    {
        return Vector3.zero;
    }

    public Vector3 getLastAimDirection()
    {
        return Vector3.zero;
    }

    public bool isArrowHitGround()
    {
        return false;
    }

    public bool IsTargetCenterShoot()
    {
        return false;
    }

    public bool IsDistanceNotEnough()
    {
        return false;
    }

    public bool HasEquipNavigator()
    {
        return false;
    }

    public void SetHasEquipNavigator(bool hasEquip)
    {
    }

    public bool HasEquipStabilizer()
    {
        return false;
    }

    public void SetHasEquipStabilizer(bool hasEquip)
    {
    }

    public int GetBalloonCount()
    {
        return 0;
    }

    public void SetBalloonCount(int count)
    {
    }

    public void DestroyAndDestoryArrows()
    {
    }

    public void SetVsTarget(bool isOpponentFirstShoot, Vector3 offset)
    {
    }

    public void CheckChat0()
    {
    }

    public void CheckChat1()
    {
    }
}
