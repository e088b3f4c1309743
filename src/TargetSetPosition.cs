/*
 * Places the level's target at its distance (from the level table; an online match keeps the
 * laid-out one), keeping its laid-out height and side, and swings it from side to side while
 * the level has a moving target (targetType 1). In the reward and gift levels the balloon board
 * stands at that distance with a fresh pattern of balloons (hidden in the other levels). Tells
 * how many things there are to shoot.
 */
using UnityEngine;

public class TargetSetPosition : MonoBehaviour
{
    public Transform target;
    public BalloonPatternManager balloonPatternManager;
    public float moveWidth = 1.5f;      // metres to each side
    public float movePeriod = 4f;       // seconds for a swing there and back

    private bool placed;
    private Vector3 layout;
    private bool moving;
    private float moveTime;

    public int InitPositions()
    {
        if (!placed)
        {
            layout = target.position;
            placed = true;
        }
        DataLevel level = GameVar.gameMode == GameMode.VsOnline ? null : GameVar.dataLevel;
        float distance = (level != null && level.distance > 0f) ? level.distance : layout.z;
        target.position = new Vector3(layout.x, layout.y, distance);
        moving = level != null && level.targetType == 1 && GameVar.gameMode == GameMode.Single;
        moveTime = 0f;
        return InitBalloons(distance);
    }

    /* The board (the pattern's parent) at the distance and a new pattern: the balloons' count. */
    private int InitBalloons(float distance)
    {
        bool balloons = GameVar.gameMode == GameMode.Reward || GameVar.gameMode == GameMode.Gift;
        Transform board = balloonPatternManager.transform.parent;
        board.gameObject.SetActive(balloons);
        if (!balloons)
        {
            return 1;
        }
        board.position = new Vector3(board.position.x, board.position.y, distance);
        return balloonPatternManager.InitPattern();
    }

    private void Update()
    {
        if (!moving)
        {
            return;
        }
        moveTime += Time.deltaTime;
        Vector3 p = target.position;
        target.position = new Vector3(layout.x + moveWidth * Mathf.Sin(moveTime * 2f * Mathf.PI / movePeriod), p.y, p.z);
    }
}
