/*
 * Declares a view type that adds nothing to what ZBChooseButtonUIView provides.
 */
using UnityEngine;
using BrireRel;

public class DaoGuangButtonUIView : ZBChooseButtonUIView
{
}
