/*
 * Replaces a displayed object with a new copy of a prefab picked by index, and returns the new
 * object. The new copy takes the old object's layer, parent, local position, rotation, scale and
 * active state, and the old object is destroyed. The flags isArrow, isBow, isMiaoZhunJing and
 * isShowMiaoZhunJing choose which prefab array is used. arrowIndex remembers the current choice,
 * so asking again for the same index does nothing. Update lets a swap be started from the
 * inspector through isChangeArrow.
 */
using System;
using UnityEngine;

public class ArrowTypeChanger : MonoBehaviour
{
    public UnityEngine.GameObject[] arrows;
    public bool isChangeArrow;
    /// <summary>
    /// -1 means nothing has been picked yet, so any valid index starts the first swap.
    /// </summary>
    public int arrowIndex = -1;
    public UnityEngine.GameObject arrowDefault;
    public bool isArrow;
    public bool isBow;
    public bool isMiaoZhunJing;
    public bool isShowMiaoZhunJing;
    /// <summary>
    /// Returns arrowDefault unchanged if the index is out of range, equals the current index, or
    /// arrowDefault is null. Otherwise it returns the new instance, which also becomes arrowDefault
    /// for the next call.
    /// </summary>
    public UnityEngine.GameObject ChangeArrow(int arrowIndex, bool clearAssets)
    {

        int bowLength;

        // When isArrow is false, indexes are checked against miaoZhunJing when isMiaoZhunJing is
        // set, and against showGun otherwise. When isArrow is true, arrows.Length is used.
        if (isMiaoZhunJing)
        {
            bowLength = VersionManage._instance.miaoZhunJing.Length;
        }
        else
        {
            bowLength = VersionManage._instance.showGun.Length;

        }



        // While DialogReady.useingame is true, the parameter is ignored and
        // DialogReady.Try_ArrowId is used instead. For example, with four arrows a Try_ArrowId of
        // 4 fails the check and the current object comes back.
        if (DialogReady.useingame)
        {
            int hostId = DialogReady.Try_ArrowId;

            if (hostId < 0 || hostId >= (isArrow ? arrows.Length : bowLength) || hostId == this.arrowIndex || arrowDefault == null)
            {
                return arrowDefault;
            }

            this.arrowIndex = hostId;
        }
        else
        {
            if (arrowIndex < 0 || arrowIndex >= (isArrow ? arrows.Length : bowLength) || arrowIndex == this.arrowIndex || arrowDefault == null)
            {
                return arrowDefault;
            }

            this.arrowIndex = arrowIndex;
        }
        


        // These values are read before Destroy so the replacement can take exactly the same place
        // in the hierarchy.
        int arrowDefaultLayer = arrowDefault.layer;
        bool dragingActive = arrowDefault.active;
        UnityEngine.Vector3 arrowDefaultLocalPosition = arrowDefault.transform.localPosition;
        UnityEngine.Vector3 arrowDefaultLocalEulerAngles = arrowDefault.transform.localEulerAngles;
        UnityEngine.Vector3 arrowDefaultLocalScale = arrowDefault.transform.localScale;
        UnityEngine.Transform arrowDefaultParent = arrowDefault.transform.parent;
        UnityEngine.Object.Destroy(arrowDefault.gameObject);

        if (clearAssets)
        {

            // Unused assets are unloaded only when clearAssets is true and
            // Platform.GetMemoryInfo() is at or below Var.DISABLE_MEMORY.
            if (Platform.GetMemoryInfo() <= Var.DISABLE_MEMORY)
            {
                Resources.UnloadUnusedAssets();
            }
        }

        // The flags are checked in order and each one overwrites the last. For example, with both
        // isBow and isShowMiaoZhunJing set, the shoMiaoZhunJing prefab wins.
        UnityEngine.GameObject gameObject =arrowDefault;
        if (isArrow)
        {
            gameObject =
            UnityEngine.Object.Instantiate(arrows[this.arrowIndex]) as UnityEngine.GameObject;
        }


        if (isBow)
        {
            gameObject =
           UnityEngine.Object.Instantiate(VersionManage._instance.showGun[this.arrowIndex]) as UnityEngine.GameObject;
        }

        if (isMiaoZhunJing)
        {
            gameObject =
           UnityEngine.Object.Instantiate(VersionManage._instance.menuMiaoZhunJing[this.arrowIndex]) as UnityEngine.GameObject;
        }

        if (isShowMiaoZhunJing)
        {

            gameObject =
          UnityEngine.Object.Instantiate(VersionManage._instance.shoMiaoZhunJing[this.arrowIndex]) as UnityEngine.GameObject;
        }


        gameObject.layer = arrowDefaultLayer;
        NGUITools.SetLayer(gameObject, arrowDefaultLayer);
        gameObject.transform.parent = arrowDefaultParent;
        gameObject.transform.localPosition = arrowDefaultLocalPosition;
        gameObject.transform.localEulerAngles = arrowDefaultLocalEulerAngles;
        gameObject.transform.localScale = arrowDefaultLocalScale;
        gameObject.SetActiveRecursively(dragingActive);
        arrowDefault = gameObject;
        return gameObject;
    }
    void Update()
    {
        if (isChangeArrow)
        {
            isChangeArrow = false;
            // arrowIndex is reset to -1 before the call so the same-index check passes, which
            // forces the current choice to be instantiated again.
            int index = arrowIndex;
            arrowIndex = -1;
            ChangeArrow(index,false);
        }
    }
}
