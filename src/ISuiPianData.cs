/*
 * Declares one read-only string, HeChengSuiPianCost, which IZBBaseData and IPartData both inherit.
 */
using UnityEngine;

public interface ISuiPianData
{
    string HeChengSuiPianCost { get; }
}
