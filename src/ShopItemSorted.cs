/*
 * Sorts shop items ascending by the List_order of each item's ShopItemDB, with null items placed
 * before any non-null item and equal orders comparing as 0.
 */
using System.Collections.Generic;

public class ShopItemSorted : IComparer<ShopItem>
{
    public ShopItemSorted()
    {
    }

    public int Compare(ShopItem left, ShopItem right)
    {
        if (left == null)
        {
            if (right == null)
            {
                return 0;
            }

            return -1;
        }
        else if (right == null)
        {
            return 1;
        }

        // Example: List_order 3 against 5 gives -1, so the first item sorts earlier; 5 against 3
        // gives 1.
        if (left.ShopItemDB.List_order < right.ShopItemDB.List_order)
        {
            return -1;
        }
        else if (left.ShopItemDB.List_order > right.ShopItemDB.List_order)
        {
            return 1;
        }

        return 0;
    }
}

//----------------------------------------------------------------------------//
// END OF FILE 
//----------------------------------------------------------------------------//
