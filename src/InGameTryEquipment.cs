/*
 * A value type holding five equipment ID strings and an integer w, with defaults supplied by the
 * constructor.
 */
using UnityEngine;
public struct InGameTryEquipment
{
    public string e0;
    public string e1;
    public string e2;
    public string e3;
    public string h;
    public int w;
    /// <summary>
    /// Any argument left out takes its default, but a plain new InGameTryEquipment() is a struct's
    /// zero initialization, with null strings and w 0.
    /// </summary>
    public InGameTryEquipment(string e0 = "e00_0", string e1 = "e00_1", string e2 = "e00_2", string e3 = "e00_3", string h = "h00_4",int w=332)
    {
        this.e0=e0;
        this.e1=e1;
        this.e2=e2;
        this.e3=e3;
        this.h =h;
        this.w =w;
    }
}
