using System;


/// <summary>
/// One accessory slot saved as two shorts, type then index, which is the layout char_write and
/// chr_read use.
/// </summary>
public struct Accessory
{
    public enum Type
    {
        NONE = -1,
        HAT,        //모자
        GOGGLE,     //안경
        POL,        //폴
        GUN,        //투창
        CANOE,      //카누
        ROW,        //노
        BOW,        //양궁
        /// <summary>
        /// Count of accessory types, not a real type. GetAccessoryStrToIdx lists names in this same
        /// order.
        /// </summary>
        MAX         //악세사리 종류 갯수
    }

    public short type;
    public short index;

    public void Set(Type type_, short index_)
    {
        type = (short)type_;
        index = index_;
    }
}
/*** 악세사리 끝***/
