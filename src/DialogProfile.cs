/*
 * The profile dialog of an online match: shows self (0) or the opponent (1) with its name,
 * level and head icon; a tap on it closes it.
 */
using UnityEngine;
using zenradex;

public class DialogProfile : MonoBehaviour
{
    public UISprite head;
    public UILabel textLevel;
    public UILabel textName;

    /* player: the record to show; none shows ItemManager's player of that side. */
    public void Init(int who, CCPlayer player)
    {
        if (player == null)
        {
            player = ItemManager.Instance().GetPlayer(who);
        }
        head.spriteName = "head" + player.icon_index;
        head.MakePixelPerfect();
        textLevel.text = "Lv." + player.level;
        textName.text = player.name;
    }

    void OnClick()
    {
        GameHelper.DismissDialog(this);
    }
}
