/*================================================================================================*/

using System.IO;
using System.Collections.Generic;
using UnityEngine;

/************************************************************************************************************/
/*===========================================================================*/
/*!
 * \명칭 : 스쿼드 객체에서 각 멤버가 착용한 아이템들을 관리하는 클래스 
 * \ingroup table
 */
/*===========================================================================*/
public class SlotWearMemberItem
{
#region Constructors
    /*!
    * \명칭 : Class Constructor
    * \ingroup table
    * \fn
    */
    public SlotWearMemberItem()
    {
        // Allocates one slot per game group for each of the seven per-group categories. These
        // arrays are never replaced afterwards: Clear, Copy and LoadSlotWearMemberItem all write
        // into these same instances, and every loop assumes each array has length GameGroupCount.
        CAP_ShopItemLink = new ShopItem[GameGroupCount];
        GOGGLE_ShopItemLink = new ShopItem[GameGroupCount];
        TOP_ShopItemLink = new ShopItem[GameGroupCount];
        BOTTOM_ShopItemLink = new ShopItem[GameGroupCount];
        SHOES_ShopItemLink = new ShopItem[GameGroupCount];
        EQUIP_1_ShopItemLink = new ShopItem[GameGroupCount];
        EQUIP_2_ShopItemLink = new ShopItem[GameGroupCount];
    }
#endregion

    /// <summary>
    /// Number of per-group slots. A group index is the item panel type minus ITEMPANEL_ARENA_MAN,
    /// so the checks that keep panel types between ITEMPANEL_ARENA_MAN and ITEMPANEL_COUNT keep
    /// indexes in bounds only while that span holds no more than five panel types.
    /// </summary>
    public const int GameGroupCount = 5;

    // 현재 착용중인 겹치지 않는 착용아이템은 1개씩만

    public ShopItem HAIR_ShopItemLink;
    /// <summary>
    /// Together with HAIR above and FACE below, this slot holds a single item shared by every game
    /// group. Lookups and writes on these three never use a panel type or group index.
    /// </summary>
    public ShopItem MAKE_UP_ShopItemLink;
    public ShopItem FACE_ShopItemLink;   // 기본 착용아이템 1개

    // equip
    public ShopItem[] CAP_ShopItemLink;
    public ShopItem[] GOGGLE_ShopItemLink;
    public ShopItem[] TOP_ShopItemLink;       // top
    public ShopItem[] BOTTOM_ShopItemLink;    // bottom
    public ShopItem[] SHOES_ShopItemLink;
    /// <summary>
    /// One shared slot per group for POLE, GUN, ARROW and CANOE items, so equipping any of these
    /// four replaces whichever of them was already in that group's slot.
    /// </summary>
    public ShopItem[] EQUIP_1_ShopItemLink;   // pole or gun or arrow or canoe
    /// <summary>
    /// Second equipment slot per group; only OAR items are routed here, so an oar can sit beside a
    /// CANOE held in EQUIP_1.
    /// </summary>
    public ShopItem[] EQUIP_2_ShopItemLink;   // 노

    /// <summary>
    /// Empties every slot but keeps the arrays allocated, so the object stays usable by all other
    /// methods. SetBasicWearItemList calls this first so that no item from an earlier outfit
    /// survives.
    /// </summary>
    public void Clear()
    {
        HAIR_ShopItemLink = null;
        MAKE_UP_ShopItemLink = null;
        FACE_ShopItemLink = null;

        for ( int i = 0; i < GameGroupCount; ++i )
        {
            CAP_ShopItemLink[i] = null;
            GOGGLE_ShopItemLink[i] = null;
            TOP_ShopItemLink[i] = null;
            BOTTOM_ShopItemLink[i] = null;
            SHOES_ShopItemLink[i] = null;
            EQUIP_1_ShopItemLink[i] = null;
            EQUIP_2_ShopItemLink[i] = null;
        }
    }

    /// <summary>
    /// Copies references slot by slot into this object's own arrays. Afterwards, replacing a slot
    /// on either object does not affect the other, but both refer to the same ShopItem instances. A
    /// null source throws before any slot is written.
    /// </summary>
    public void Copy( SlotWearMemberItem orgSlotWearMemberItem )
    {
        HAIR_ShopItemLink = orgSlotWearMemberItem.HAIR_ShopItemLink;
        MAKE_UP_ShopItemLink = orgSlotWearMemberItem.MAKE_UP_ShopItemLink;
        FACE_ShopItemLink = orgSlotWearMemberItem.FACE_ShopItemLink;   // 기본 착용아이템 1개

        // equip

        for ( int i = 0; i < GameGroupCount; ++i )
        {
            CAP_ShopItemLink[i] = orgSlotWearMemberItem.CAP_ShopItemLink[i];
            GOGGLE_ShopItemLink[i] = orgSlotWearMemberItem.GOGGLE_ShopItemLink[i];
            TOP_ShopItemLink[i] = orgSlotWearMemberItem.TOP_ShopItemLink[i];
            BOTTOM_ShopItemLink[i] = orgSlotWearMemberItem.BOTTOM_ShopItemLink[i];
            SHOES_ShopItemLink[i] = orgSlotWearMemberItem.SHOES_ShopItemLink[i];
            EQUIP_1_ShopItemLink[i] = orgSlotWearMemberItem.EQUIP_1_ShopItemLink[i];
            EQUIP_2_ShopItemLink[i] = orgSlotWearMemberItem.EQUIP_2_ShopItemLink[i];
        }
    }

    /// <summary>
    /// Returns the Mesh_index of the wear-table row for the item in the slot that matches
    /// wearItemType, or 0 when that slot is empty. The panel range check runs before anything else,
    /// so an out-of-range panel returns 0 even for HAIR, MAKE_UP and FACE, whose slots do not
    /// depend on the panel.
    /// </summary>
    public int   GetWearItemMeshindex( EItemPanelType itemPanelType, ENWItemWearType wearItemType )
    {
        if ( itemPanelType < EItemPanelType.ITEMPANEL_ARENA_MAN ||
             itemPanelType >= EItemPanelType.ITEMPANEL_COUNT )
        {
            Debug.LogError( "SlotWearMemberItem - GetWearItemMeshindex() - ERROR - [ itemPanelType : " + itemPanelType );
            return 0;
        }

        // The "as" cast gives null when ShopItemDB is not a ShopItemRow_Wear, so every item stored
        // in these slots must carry a ShopItemRow_Wear row before Mesh_index is read.
        CommonVariables.ShopItemRow_Wear shopItemDBWear = null;
        
        // First pass: the three shared slots return from here. Every other wear type falls through
        // to the group-indexed switch below.
        switch ( wearItemType )
        {
            // 겹치지 않는 부분은 그냥 변수에서 찾아서 리턴.
            #region HAIR MAKE_UP FACE
            case ENWItemWearType.HAIR:
            {
                if ( HAIR_ShopItemLink != null )
                {
                    shopItemDBWear = HAIR_ShopItemLink.ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.MAKE_UP:
            {
                if ( MAKE_UP_ShopItemLink != null )
                {
                    shopItemDBWear = MAKE_UP_ShopItemLink.ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.FACE:
            {
                if ( FACE_ShopItemLink != null )
                {
                    shopItemDBWear = FACE_ShopItemLink.ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;
            #endregion
        }

        // Example: with itemPanelType equal to ITEMPANEL_ARENA_MAN + 2, arrIndex is 2, so the
        // third element of each per-group array is read.
        int arrIndex = (int) itemPanelType - ( int ) EItemPanelType.ITEMPANEL_ARENA_MAN;

        switch ( wearItemType )
        {
            #region CAP GOGGLE TOP BOTTOM SHOES EQUIP_1 EQUIP_2
            case ENWItemWearType.CAP:
            {
                if ( CAP_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = CAP_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.GOGGLE:
            {
                if ( GOGGLE_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = GOGGLE_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.TOP:
            {
                if ( TOP_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = TOP_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.BOTTOM:
            {
                if ( BOTTOM_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = BOTTOM_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.SHOES:
            {
                if ( SHOES_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = SHOES_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            // All four weapon types read the same EQUIP_1 slot, so the mesh returned is that of
            // whichever weapon is stored there, whatever type was asked for.
            case ENWItemWearType.POLE:	// 장착무기
            case ENWItemWearType.GUN:	// 장착무기
            case ENWItemWearType.ARROW:
            case ENWItemWearType.CANOE:	// 장착무기
            {
                if ( EQUIP_1_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = EQUIP_1_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;

            case ENWItemWearType.OAR:	// 장착무기
            {
                if ( EQUIP_2_ShopItemLink[ arrIndex ] != null )
                {
                    shopItemDBWear = EQUIP_2_ShopItemLink[ arrIndex ].ShopItemDB as CommonVariables.ShopItemRow_Wear;
                    return shopItemDBWear.Mesh_index;
                }
            }
            return 0;
            #endregion
        }

        // Reached only for wear types that neither switch handles, such as NONE, which likewise
        // yield 0.
        return 0;
    }

    /// <summary>
    /// Builds a new list of the shared items plus the items in the group chosen by itemPanelType,
    /// and returns its count. On an invalid panel the out list stays null and the result is 0, so
    /// callers must test the count or null before using the list.
    /// </summary>
    public int   GetGroupEquipWearItemList( EItemPanelType itemPanelType, out List<ShopItem> outWearItemList )
    {
        outWearItemList = null;

        if ( itemPanelType < EItemPanelType.ITEMPANEL_ARENA_MAN ||
             itemPanelType >= EItemPanelType.ITEMPANEL_COUNT )
        {
            Debug.LogError( "SlotWearMemberItem - GetGroupEquipWearItemList() - ERROR - [ itemPanelType : " + itemPanelType );
            return 0;
        }

        int arrIndex = ( int ) itemPanelType - ( int ) EItemPanelType.ITEMPANEL_ARENA_MAN;

        // Fills the list in a fixed order: hair, make-up and face, then cap, goggle, top, bottom,
        // shoes, EQUIP_1 and EQUIP_2. Empty slots are skipped, so positions in the list do not map
        // to categories.
        outWearItemList = new List<ShopItem>();

        // 겹치지 않는 부분.
        if ( HAIR_ShopItemLink != null )
            outWearItemList.Add( HAIR_ShopItemLink );
        if ( MAKE_UP_ShopItemLink != null )
            outWearItemList.Add( MAKE_UP_ShopItemLink );
        if ( FACE_ShopItemLink != null )
            outWearItemList.Add( FACE_ShopItemLink );

        // 배열
        if ( CAP_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( CAP_ShopItemLink[ arrIndex ] );
        if ( GOGGLE_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( GOGGLE_ShopItemLink[ arrIndex ] );
        if ( TOP_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( TOP_ShopItemLink[ arrIndex ] );
        if ( BOTTOM_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( BOTTOM_ShopItemLink[ arrIndex ] );
        if ( SHOES_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( SHOES_ShopItemLink[ arrIndex ] );
        if ( EQUIP_1_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( EQUIP_1_ShopItemLink[ arrIndex ] );
        if ( EQUIP_2_ShopItemLink[ arrIndex ] != null )
            outWearItemList.Add( EQUIP_2_ShopItemLink[ arrIndex ] );

        return outWearItemList.Count;
    }


    /// <summary>
    /// Refills the caller's list instead of allocating a new one, which lets one list be reused
    /// across calls. The list passed in must be non-null, and its previous contents are discarded.
    /// </summary>
    public int   GetEquipWearItemList( ref List<ShopItem> refShopItemList )
    {
        refShopItemList.Clear();

        // 겹치지 않는 부분.
        if ( HAIR_ShopItemLink != null )
            refShopItemList.Add( HAIR_ShopItemLink );
        if ( MAKE_UP_ShopItemLink != null )
            refShopItemList.Add( MAKE_UP_ShopItemLink );
        if ( FACE_ShopItemLink != null )
            refShopItemList.Add( FACE_ShopItemLink );

        // 배열
        for ( int i = 0; i < GameGroupCount; ++i )
        {
            if ( CAP_ShopItemLink[i] != null )
                refShopItemList.Add( CAP_ShopItemLink[i] );
            if ( GOGGLE_ShopItemLink[i] != null )
                refShopItemList.Add( GOGGLE_ShopItemLink[i] );
            if ( TOP_ShopItemLink[i] != null )
                refShopItemList.Add( TOP_ShopItemLink[i] );
            if ( BOTTOM_ShopItemLink[i] != null )
                refShopItemList.Add( BOTTOM_ShopItemLink[i] );
            if ( SHOES_ShopItemLink[i] != null )
                refShopItemList.Add( SHOES_ShopItemLink[i] );
            if ( EQUIP_1_ShopItemLink[i] != null )
                refShopItemList.Add( EQUIP_1_ShopItemLink[i] );
            if ( EQUIP_2_ShopItemLink[i] != null )
                refShopItemList.Add( EQUIP_2_ShopItemLink[i] );
        }

        return refShopItemList.Count;
    }

    // 착용 중인 아이템인지 체크
    public bool IsWearMemberItem( ShopItem wearItem )
    {
        // An item with no wear type cannot map to any slot, so it is logged and reported as not
        // worn.
        if ( wearItem.WearItemType == ENWItemWearType.NONE )
        {
            Debug.LogError( "SlotWearMemberItem - IsWearMemberItem() - ERROR - [ WearItemType : " + wearItem.WearItemType + " / Item KeyID : " + wearItem.ShopItemDB.Item_key_id );
            return false;
        }

        switch ( wearItem.WearItemType )
        {
            #region HAIR MAKE_UP FACE
            case ENWItemWearType.HAIR:
            {
                if ( HAIR_ShopItemLink == null ||
                     HAIR_ShopItemLink.ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.MAKE_UP:
            {
                if ( MAKE_UP_ShopItemLink == null ||
                     MAKE_UP_ShopItemLink.ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.FACE:
            {
                if ( FACE_ShopItemLink == null ||
                     FACE_ShopItemLink.ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;
            #endregion
        }

        // For per-group categories, the group comes from the item's own UIPanelType, not from a
        // caller argument, so an item can only be matched against the group it belongs to.
        if ( wearItem.UIPanelType < EItemPanelType.ITEMPANEL_ARENA_MAN ||
             wearItem.UIPanelType >= EItemPanelType.ITEMPANEL_COUNT )
        {
            Debug.LogError( "SlotWearMemberItem - IsWearMemberItem() - ERROR - [ gameGroup : " + wearItem.UIPanelType + " / Item KeyID : " + wearItem.ShopItemDB.Item_key_id );
            return false;
        }

        int arrIndex = ( int ) wearItem.UIPanelType - ( int ) EItemPanelType.ITEMPANEL_ARENA_MAN;

        switch ( wearItem.WearItemType )
        {
            #region CAP GOGGLE TOP BOTTOM SHOES EQUIP_1 EQUIP_2
            case ENWItemWearType.CAP:
            {
                if ( CAP_ShopItemLink[ arrIndex ] == null ||
                     CAP_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.GOGGLE:
            {
                if ( GOGGLE_ShopItemLink[ arrIndex ] == null ||
                     GOGGLE_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.TOP:
            {
                if ( TOP_ShopItemLink[ arrIndex ] == null ||
                     TOP_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.BOTTOM:
            {
                if ( BOTTOM_ShopItemLink[ arrIndex ] == null ||
                     BOTTOM_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.SHOES:
            {
                if ( SHOES_ShopItemLink[ arrIndex ] == null ||
                     SHOES_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.POLE:	// 장착무기
            case ENWItemWearType.GUN:	// 장착무기
            case ENWItemWearType.ARROW:
            case ENWItemWearType.CANOE:	// 장착무기
            {
                if ( EQUIP_1_ShopItemLink[ arrIndex ] == null ||
                     EQUIP_1_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;

            case ENWItemWearType.OAR:	// 장착무기
            {
                if ( EQUIP_2_ShopItemLink[ arrIndex ] == null ||
                     EQUIP_2_ShopItemLink[ arrIndex ].ShopItemDB.Item_key_id != wearItem.ShopItemDB.Item_key_id )
                {
                    return false;
                }
            }
            return true;
            #endregion
        }

        // Reached for wear types that neither switch handles. These are logged and reported as not
        // worn.
        Debug.LogError( "SlotWearMemberItem - IsWearMemberItem() - ERROR - [ WearItemType : " + wearItem.WearItemType + " / Item KeyID : " + wearItem.ShopItemDB.Item_key_id );
        return false;
    }

    /// <summary>
    /// Rebuilds the outfit from scratch in this order: hair, face, each basic item, then make-up. A
    /// later item of the same category overwrites an earlier one, so a HAIR entry in
    /// basicWearItemList replaces hairItem. hairItem and faceItem are passed on without a null
    /// check and then dereferenced, so both must be non-null. Only makeUpItem may be null.
    /// </summary>
    public void SetBasicWearItemList( List<ShopItem> basicWearItemList, ShopItem hairItem, ShopItem faceItem, ShopItem makeUpItem )
    {
        Clear();
        SetWearMemberItem( hairItem );
        SetWearMemberItem( faceItem );

        foreach ( var basicWearItem in basicWearItemList )
        {
            SetWearMemberItem( basicWearItem );
        }

        if ( makeUpItem != null )
            SetWearMemberItem( makeUpItem );
    }

    /// <summary>
    /// Convenience overload for callers that do not need the item being replaced.
    /// </summary>
    public bool SetWearMemberItem( ShopItem wearItem )
    {
        ShopItem tempItem;
        return SetWearMemberItem( wearItem, out tempItem );
    }

    /// <summary>
    /// Puts wearItem into the slot chosen by its WearItemType, and by its UIPanelType for per-group
    /// categories. The previous occupant is returned through outOldShopItem, which is null if the
    /// slot was empty. It returns false, leaving every slot unchanged, for type NONE, an
    /// out-of-range panel or an unhandled type.
    /// </summary>
    public bool SetWearMemberItem( ShopItem wearItem, out ShopItem outOldShopItem )
    {
        outOldShopItem = null;

        if ( wearItem.WearItemType == ENWItemWearType.NONE )
        {
            Debug.LogError( "SlotWearMemberItem - SetWearMemberItem() - ERROR - [ WearItemType : " + wearItem.WearItemType + " / Item KeyID : " + wearItem.ShopItemDB.Item_key_id );
            return false;
        }

        switch ( wearItem.WearItemType )
        {
            #region 겹치지 않는 부분 HAIR MAKE_UP FACE
            // Shared slots are assigned without any panel check, so an item with an out-of-range
            // UIPanelType can still be equipped as hair, make-up or face.
            case ENWItemWearType.HAIR:
                outOldShopItem = HAIR_ShopItemLink;
                HAIR_ShopItemLink = wearItem;
                return true;

            case ENWItemWearType.MAKE_UP:
                outOldShopItem = MAKE_UP_ShopItemLink;
                MAKE_UP_ShopItemLink = wearItem;
                return true;

            case ENWItemWearType.FACE:
                outOldShopItem = FACE_ShopItemLink;
                FACE_ShopItemLink = wearItem;
                return true;
            #endregion
        }

        // The range check guards only the array writes below. A failure here leaves outOldShopItem
        // null.
        if ( wearItem.UIPanelType < EItemPanelType.ITEMPANEL_ARENA_MAN ||
             wearItem.UIPanelType >= EItemPanelType.ITEMPANEL_COUNT )
        {
            Debug.LogError( "SlotWearMemberItem - SetWearMemberItem() - ERROR - [ gameGroup : " + wearItem.UIPanelType + " / Item KeyID : " + wearItem.ShopItemDB.Item_key_id );
            return false;
        }

        int arrIndex = ( int ) wearItem.UIPanelType - ( int ) EItemPanelType.ITEMPANEL_ARENA_MAN;

        switch ( wearItem.WearItemType )
        {
            #region 배열 CAP GOGGLE TOP BOTTOM SHOES EQUIP_1 EQUIP_2
            case ENWItemWearType.CAP:
                outOldShopItem = CAP_ShopItemLink[ arrIndex ];
                CAP_ShopItemLink[ arrIndex ] = wearItem;
                break;

            case ENWItemWearType.GOGGLE:
                outOldShopItem = GOGGLE_ShopItemLink[ arrIndex ];
                GOGGLE_ShopItemLink[ arrIndex ] = wearItem;
                break;

            case ENWItemWearType.TOP:
                outOldShopItem = TOP_ShopItemLink[ arrIndex ];
                TOP_ShopItemLink[ arrIndex ] = wearItem;
                break;

            case ENWItemWearType.BOTTOM:
                outOldShopItem = BOTTOM_ShopItemLink[ arrIndex ];
                BOTTOM_ShopItemLink[ arrIndex ] = wearItem;
                break;

            case ENWItemWearType.SHOES:
                outOldShopItem = SHOES_ShopItemLink[ arrIndex ];
                SHOES_ShopItemLink[ arrIndex ] = wearItem;
                break;

            case ENWItemWearType.POLE:		// 장착무기
            case ENWItemWearType.GUN:		// 장착무기
            case ENWItemWearType.ARROW:
            case ENWItemWearType.CANOE:	// 장착무기
                // Example: equipping a GUN while a POLE sits in this group's EQUIP_1 replaces the
                // pole and returns it as the old item.
                outOldShopItem = EQUIP_1_ShopItemLink[ arrIndex ];
                EQUIP_1_ShopItemLink[ arrIndex ] = wearItem;
                break;

            case ENWItemWearType.OAR:		// 장착무기
                outOldShopItem = EQUIP_2_ShopItemLink[ arrIndex ];
                EQUIP_2_ShopItemLink[ arrIndex ] = wearItem;
                break;

            default:
                Debug.LogError( "SlotWearMemberItem - SetWearMemberItem() - ERROR - [ WearItemType : " + wearItem.WearItemType + " / Item KeyID : " + wearItem.ShopItemDB.Item_key_id );
                return false;
            #endregion
        }

        return true;
    }

#region LoadSlotWearMemberData & SaveSlotWearMemberData
    /// <summary>
    /// Reads 3 shared entries, then 5 groups of 7 entries, for 38 Int32 values (152 bytes) in all.
    /// The order must exactly match SaveSlotWearMemberItem, or every later slot is read from the
    /// wrong position.
    /// </summary>
    public void LoadSlotWearMemberItem( BinaryReader reader )
    {
        // Passing the fields themselves as out arguments overwrites each slot, so values held
        // before loading are lost even when the stored key is 0.
        LoadSlotWearItemKeyID( ref reader, out HAIR_ShopItemLink );
        LoadSlotWearItemKeyID( ref reader, out MAKE_UP_ShopItemLink );
        LoadSlotWearItemKeyID( ref reader, out FACE_ShopItemLink );

        // Within each group the order is cap, goggle, top, bottom, shoes, EQUIP_1 and EQUIP_2.
        // This order is fixed by the file layout, not by the order the slots are declared in.
        for ( int   i = 0; i < GameGroupCount; ++i )
        {
            LoadSlotWearItemKeyID( ref reader, out CAP_ShopItemLink[i] );
            LoadSlotWearItemKeyID( ref reader, out GOGGLE_ShopItemLink[i] );
            LoadSlotWearItemKeyID( ref reader, out TOP_ShopItemLink[i] );
            LoadSlotWearItemKeyID( ref reader, out BOTTOM_ShopItemLink[i] );
            LoadSlotWearItemKeyID( ref reader, out SHOES_ShopItemLink[i] );
            LoadSlotWearItemKeyID( ref reader, out EQUIP_1_ShopItemLink[i] );
            LoadSlotWearItemKeyID( ref reader, out EQUIP_2_ShopItemLink[i] );
        }
    }

    /// <summary>
    /// Writes the same 38-entry layout that LoadSlotWearMemberItem reads, with an empty slot stored
    /// as 0.
    /// </summary>
    public void SaveSlotWearMemberItem( BinaryWriter writer )
    {
        SaveSlotWearItemKeyID( ref writer, HAIR_ShopItemLink );
        SaveSlotWearItemKeyID( ref writer, MAKE_UP_ShopItemLink );
        SaveSlotWearItemKeyID( ref writer, FACE_ShopItemLink );

        for ( int   i = 0; i < GameGroupCount; ++i )
        {
            SaveSlotWearItemKeyID( ref writer, CAP_ShopItemLink[i] );
            SaveSlotWearItemKeyID( ref writer, GOGGLE_ShopItemLink[i] );
            SaveSlotWearItemKeyID( ref writer, TOP_ShopItemLink[i] );
            SaveSlotWearItemKeyID( ref writer, BOTTOM_ShopItemLink[i] );
            SaveSlotWearItemKeyID( ref writer, SHOES_ShopItemLink[i] );
            SaveSlotWearItemKeyID( ref writer, EQUIP_1_ShopItemLink[i] );
            SaveSlotWearItemKeyID( ref writer, EQUIP_2_ShopItemLink[i] );
        }
    }

    /// <summary>
    /// Reads one 4-byte key and resolves it through ShopItemMgmt. A key of 0 or less yields an
    /// empty slot. An unknown key is logged and also yields an empty slot, but the reader has still
    /// moved past the value, so the slots that follow stay aligned.
    /// </summary>
    private void LoadSlotWearItemKeyID( ref BinaryReader reader, out ShopItem shopItem )
    {
        shopItem = null;

        // BinaryReader.ReadInt32 throws EndOfStreamException when fewer than four bytes remain,
        // which aborts the whole load partway through.
        int itemKeyID = reader.ReadInt32();

        if ( itemKeyID > 0 )
        {
            ShopItem loadShopItem = ShopItemMgmt.Instance.GetShopItem( itemKeyID );

            if ( loadShopItem == null )
            {
                Debug.LogError( "SlotWearMemberItem - LoadSlotWearItemKeyID - ERROR" );
            }
            else
            {
                shopItem = loadShopItem;
            }
        }
    }

    /// <summary>
    /// An empty slot is written as the literal 0, an int and so four bytes, which the loader turns
    /// back into null. Real keys must be positive and must be written as a 4-byte int, because the
    /// loader reads every entry with ReadInt32.
    /// </summary>
    private void SaveSlotWearItemKeyID( ref BinaryWriter writer, ShopItem shopItem )
    {
        if ( shopItem == null )
        {
            writer.Write( 0 );
        }
        else
        {
            writer.Write( shopItem.ShopItemDB.Item_key_id );
        }
    }
#endregion
}
