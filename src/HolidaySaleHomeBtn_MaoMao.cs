/*
 * Subclass of the holiday sale home button that adds nothing, so it behaves identically.
 */
using UnityEngine;

public class HolidaySaleHomeBtn_MaoMao : HolidaySaleHomeBtn
{

}
