/*
 * One achievement task: its id, the category it counts (id_big) and the count to reach.
 */
using UnityEngine;

public class ItemTask
{
    public int id;
    public int id_big;
    public int count;
}
