/*
 * When the component is enabled, it tints each assigned object with PostEffectFever.FeverColor and
 * skips any field left null. Items 1 to 6 go through SetColor, which colours the first matching
 * component it finds. itemSP is tinted only through its Renderer. itemBgColor's material is passed
 * to PostEffectFever.ChangeMaterialToCurFeverFudaoTexture.
 */
using UnityEngine;

public class ChangeFeverColor : MonoBehaviour
{

	[SerializeField]
	private GameObject item1;
	[SerializeField]
	private GameObject item2;
	[SerializeField]
	private GameObject item3;
	[SerializeField]
	private GameObject item4;
	[SerializeField]
	private GameObject item5;
	[SerializeField]
	private GameObject item6;
	[SerializeField]
	private GameObject itemSP;
	[SerializeField]
	private GameObject itemBgColor;

	private void OnEnable()
	{
		if (item1 != null)
		{
			SetColor(item1);
		}
		if (item2 != null)
		{
			SetColor(item2);
		}
		if (item3 != null)
		{
			SetColor(item3);
		}
		if (item4 != null)
		{
			SetColor(item4);
		}
		if (item5 != null)
		{
			SetColor(item5);
		}
		if (item6!=null)
		{
			SetColor(item6);
		}
		if (itemSP != null)
		{
			SetColorSP();
		}
		if (itemBgColor != null)
		{
			SetColorBGSP();
		}


	}

	/// <summary>
	/// Each of the three shader colour properties is written only if the material has it, so one
	/// material may receive none, some or all of them.
	/// </summary>
	private void SetTextureColor(Material mat, Color curColor)
	{
		if (mat != null && mat.HasProperty("_TintColor"))
		{
			mat.SetColor("_TintColor", curColor);
		}
		if (mat != null && mat.HasProperty("_RimColor"))
		{
			mat.SetColor("_RimColor", curColor);
		}
		if (mat != null && mat.HasProperty("_OutlineCol"))
		{
			mat.SetColor("_OutlineCol", curColor);
		}

	}

	private void SetColor(GameObject NeedChangeGobj)
	{
		Color CurColor = PostEffectFever.FeverColor;
		// The checks run in the order UISprite, UILabel, ParticleSystem, Renderer, and only the
		// first match is tinted. An object with both a UISprite and a Renderer gets only its
		// sprite coloured.
		if (NeedChangeGobj.GetComponent<UISprite>() != null)
		{
			NeedChangeGobj.GetComponent<UISprite>().color = CurColor;
		}
		else if (NeedChangeGobj.GetComponent<UILabel>() != null)
		{
			NeedChangeGobj.GetComponent<UILabel>().color = CurColor;
		}
		else if (NeedChangeGobj.GetComponent<ParticleSystem>() != null)
		{
			var main = NeedChangeGobj.GetComponent<ParticleSystem>().main;
			// The main module is a wrapper, and setting startColor on it writes through to the
			// particle system. It affects particles emitted from now on.
			main.startColor = CurColor;
		}
		else if (NeedChangeGobj.GetComponent<Renderer>() != null)
		{
			// Reading Renderer.material gives this renderer its own material instance, so the
			// shared material asset is left unchanged.
			NeedChangeGobj.GetComponent<Renderer>().material.color = CurColor;
			SetTextureColor(NeedChangeGobj.GetComponent<Renderer>().material, CurColor);
		}
	}

	private void SetColorSP()
	{
		if (itemSP.GetComponent<Renderer>() != null)
		{
			Color CurColor = PostEffectFever.FeverColor;
			itemSP.GetComponent<Renderer>().material.color = CurColor;
			SetTextureColor(itemSP.GetComponent<Renderer>().material, CurColor);
		}
	}
	private void SetColorBGSP()
	{
		if (itemBgColor.GetComponent<Renderer>() != null)
		{
			PostEffectFever.ChangeMaterialToCurFeverFudaoTexture(itemBgColor.GetComponent<Renderer>().material);
		}
	}
}
