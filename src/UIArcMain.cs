/*
 * Keeps archery round state: score, combo, arrows left, target frame and hit flag are static, so
 * every instance shares them, while each instance has its own two rectangles.
 */
using UnityEngine;

public class UIArcMain
{
    const int max_arrow = 3;
    static protected int total_score = 0,combo = 0;
    static public int target_frame = 0;
    static protected bool isOnTarget = false;
    public Rect rcTarget;
    public Rect rcArea;

    /// <summary>
    /// Creating any instance runs Init, which also resets the shared state that existing instances
    /// see.
    /// </summary>
    public UIArcMain()
    {
        Init();
    }
    static protected int arrowCnt = 3;
    public void Init()
    {
        total_score = 0; combo = 0;
        arrowCnt = max_arrow;
        target_frame = 0;
        isOnTarget = false;
        rcArea = new Rect(0, 0, 0, 0);
        rcTarget = new Rect(0, 0, 0, 0);
    }
    public int Total_score {
        get { return total_score; }
        set { total_score = value;}
    }
    public int Combo
    {
        get { return combo; }
        set { combo = value; }
    }
    public int ArrowCnt
    {
        get { return arrowCnt; }
        set { arrowCnt = value; }
    }
    public bool IsOnTarget
    {
        get
        {
            return isOnTarget;
        }
        set
        {
            isOnTarget = value;
        }
    }
    /// <summary>
    /// Returns the constant 3, not the remaining arrowCnt.
    /// </summary>
    public int getMaxFireCnt()
    {
        return max_arrow;
    }
}
