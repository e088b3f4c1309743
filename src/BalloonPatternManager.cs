/*
 * Lays out a board of balloons in one of three arrangements chosen at random. Awake builds the X
 * and Y position tables for each arrangement. InitPattern creates the backing board once, then
 * destroys the previous balloons and shuffles which prefab each slot uses. It then creates and
 * places each balloon and passes it the aiming and sound references. InitPattern returns the
 * number of balloons placed, which is nine for every table.
 */
using System;
using UnityEngine;

public class BalloonPatternManager : MonoBehaviour
{
    /// <summary>
    /// The number of arrangements; it sizes patterX and patterY and is the exclusive upper bound
    /// for Random.Range.
    /// </summary>
    private const int PATTERNCOUNT = 3;

    public PlayerAiming playerAiming;
    public SoundManager soundManager;
    public UnityEngine.GameObject[] balloonPrefabs;
    public UnityEngine.GameObject table;
    public float[][] patterX;
    public float[][] patterY;
    /// <summary>
    /// Makes sure the board is built from table only on the first InitPattern call.
    /// </summary>
    bool iscreatetabel = false;

    /// <summary>
    /// Prefab index for each of the nine slots: four of prefab 0, two of prefab 1 and three of
    /// prefab 2. Shuffling changes the order but keeps these counts, so balloonPrefabs needs at
    /// least three entries.
    /// </summary>
    private int[] ids = new int[]
    {
        0, 0, 0, 
        0, 1, 1, 
        2, 2, 2
    };

    private void Awake()
    {
        // Each arrangement is three rows of three, with rows at Y -0.3, 1.2 and 2.7. Arrangement 2
        // is arrangement 1 mirrored in X.
        this.patterX = new float[PATTERNCOUNT][];
        this.patterY = new float[PATTERNCOUNT][];
        for (int i = 0; i < PATTERNCOUNT; i++)
        {
            switch (i)
            {
                case 0:
                    this.patterX[i] = new float[]
                    {
                       -2.2f,0,2.2f,
                       -2.2f,0,2.2f,
                       -2.5f,0f,2.2f
                    };
                    this.patterY[i] = new float[]
                    {
                       -0.3f, -0.3f, -0.3f,
                        1.2f,1.2f,1.2f,
                        2.7f,2.7f,2.7f
                    };
                    break;
                case 1:
                    this.patterX[i] = new float[]
                    {
                       -2.2f,-0.9f,0.35f,
                       -0.35f,0.9f,2.2f,
                       -2.5f,-1.25f,0f
                    };
                    this.patterY[i] = new float[]
                    {
                       -0.3f, -0.3f, -0.3f,
                        1.2f,1.2f,1.2f,
                        2.7f,2.7f,2.7f
                    };
                    break;
                case 2:
                    this.patterX[i] = new float[]
                    {
                       2.2f,0.9f,-0.35f,
                       0.35f,-0.9f,-2.2f,
                       2.5f,1.25f,0f
                    };
                    this.patterY[i] = new float[]
                    {
                      -0.3f, -0.3f, -0.3f,
                        1.2f,1.2f,1.2f,
                        2.7f,2.7f,2.7f
                    };


                    break;
            }
        }
    }

    public int InitPattern()
    {
        if (!iscreatetabel)
        {
            //创建一个气球板的贴图
            UnityEngine.GameObject balloons = UnityEngine.Object.Instantiate(table) as UnityEngine.GameObject;
            // The board is made a sibling of this object under the same parent, so the child
            // clean-up below does not remove it.
            balloons.transform.parent = base.transform.parent;
            balloons.transform.position = Vector3.zero;
            balloons.transform.localPosition = Vector3.zero;
            balloons.transform.localEulerAngles = Vector3.zero;
            balloons.transform.localScale = Vector3.one;
            iscreatetabel = true;
        }

        //对上一次的气球进行销毁
        for (int i = (base.transform.childCount - 1); i >= 0; i--)
        {
            // Removes every balloon left from the previous round, since balloons are the only
            // children this code adds.
            UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
        }

        //随机取3种排列中的一个
        int patternIndex = UnityEngine.Random.Range(0, PATTERNCOUNT);
        ShuffleIds();
        // i indexes the coordinate tables and ids together, so a table longer than nine entries
        // would run past ids.
        for (int i = 0; i < this.patterX[patternIndex].Length; i++)
        {
            //使用哪个气球 id
            int index = this.ids[i];
            UnityEngine.GameObject balloonInstance = UnityEngine.Object.Instantiate(this.balloonPrefabs[index]) as UnityEngine.GameObject;
            balloonInstance.transform.parent = base.transform;
            balloonInstance.transform.position = Vector3.zero;
            balloonInstance.transform.localPosition = Vector3.zero;
            balloonInstance.transform.localEulerAngles = Vector3.zero;
            // The zero local position set above is then replaced by SetInitPosition.
            balloonInstance.transform.localScale = Vector3.one*0.7f;
            //通过i找到气球的X和Y值
            balloonInstance.GetComponent<BalloonEffect>().SetInitPosition(this.patterX[patternIndex][i], this.patterY[patternIndex][i], 0f);
            balloonInstance.GetComponentInChildren<DestroyByContract>().Init(this.playerAiming, this.soundManager);
        }

        //返回气球的个数
        return this.patterX[patternIndex].Length;
    }

    private void ShuffleIds()
    {
        // Each slot swaps with a random slot from 0 to 8, possibly itself. For example, i = 0 with
        // rangIndex 6 swaps the values in slots 0 and 6.
        for (int i = 0; i < 9; i++)
        {
            int rangIndex = UnityEngine.Random.Range(0, 9);
            int value_i = this.ids[rangIndex];
            this.ids[rangIndex] = this.ids[i];
            this.ids[i] = value_i;
        }
    }
    


}
