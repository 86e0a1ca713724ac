/*
 * Fills the rankers panel: for each finishing place it shows the place number, the player name cut
 * to 6, the formatted record, and an owner or other marker. The marker goes to the first row whose
 * name and record both match the local player. start_moveAni and stop_moveAni bring the panel and
 * the rows rank1 to rank5 forward or send them back, in reverse order when sending them back.
 */
using UnityEngine;

public class cm_rankers : MonoBehaviour 
{
    public void setRankData()
    {
        GameObject node = gameObject;
        if ( null == node)
        {
            // 큰일 났다 
            return;
        }

        // Rank records are checked first, because the loop reads BaseGame.ranking and
        // BaseGame.record right after.
        Util.Check_RankRecord();
        
        GameObject rankobj;
        SpriteText sptext, sptpos;

        int _record = 0;

        string player_name;

        UIStateToggleBtn status;

        // Set once the local player's row has been marked, so that only one row gets the owner
        // state.
        bool siPlayerOn = false;

        int my_record = BaseGame.baseValues[BaseGame.myLineNumber].record;

        for (int jj = 0; jj < BaseGame.playerMaxCout; jj++)
        {
            // Row objects are named by one-based place; for example jj = 0 finds "rank1". A place
            // with no row object is skipped.
            rankobj = ObjectTools.findChild(node, "rank" + (jj + 1));

            if (rankobj != null)
            {
                //순위 숫자
                GameObject itemname = ObjectTools.findChild(rankobj, "num");
                status = (UIStateToggleBtn)itemname.GetComponent("UIStateToggleBtn");
                if (status != null)
                {
                    // The place-number toggle state is the zero-based place itself.
                    status.SetToggleState((int)jj);
                }

                //이름
                itemname = ObjectTools.findChild(rankobj, "Name");
                player_name = BaseGame.humanObj[BaseGame.ranking[jj]]._playerAttrs._playerName;
                
                sptpos = itemname.GetComponent<SpriteText>();
                sptpos.Text = Util.Get_Namelong(player_name, 6);

                //점수 
                itemname = ObjectTools.findChild(rankobj, "score");
                sptext = (SpriteText)itemname.GetComponent("SpriteText");

               _record = BaseGame.record[jj];

                sptext.Text = Util.Convert_RecordText(BaseGame.gameIndex, _record, false);

                // 당신 표시 
                itemname = ObjectTools.findChild(rankobj, "noN");
                status = (UIStateToggleBtn)itemname.GetComponent("UIStateToggleBtn");
                if(status!=null )
                {
                    // A row counts as the local player's only if both its name and its record
                    // match.
                    if ( siPlayerOn == false 
                        && player_name.Equals(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName) 
                        && _record == my_record) // 중복 순위체크(처음 진입한 플레이어만 소유권 주장)
                    {
                        siPlayerOn = true;

                        status.SetToggleState("owner");
                    }
                    else
                    {
                        status.SetToggleState("other");
                    }
                }
            }
        }
    }
    public void start_moveAni()
    {
        ObjectTools.panelBringInForward("UI_Rankers_Prefab");

        ObjectTools.panelBringInForward("rank1");
        ObjectTools.panelBringInForward("rank2");
        ObjectTools.panelBringInForward("rank3");
        ObjectTools.panelBringInForward("rank4");
        ObjectTools.panelBringInForward("rank5");
    }
    /// <summary>
    /// Rows go back from rank5 to rank1, the reverse of start_moveAni. The UI_Rankers_Prefab panel
    /// itself is not dismissed here.
    /// </summary>
    public void stop_moveAni()
    {
        ObjectTools.panelDismissBack("rank5");
        ObjectTools.panelDismissBack("rank4");
        ObjectTools.panelDismissBack("rank3");
        ObjectTools.panelDismissBack("rank2");
        ObjectTools.panelDismissBack("rank1");
    }

}
