/*
 * Serializable holder of three integers, set through public fields.
 */
using System;

[Serializable]
public class Triangle
{
	public int onePiont;
	public int secondePoint;
	public int threePoint;
    public Triangle()
    {

    }

}
