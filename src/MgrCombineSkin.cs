/*
 * Rebuilds skinned meshes from several SkinnedMeshRenderers onto one object and rebinds their
 * bones by name to the transforms under a bone root. CombineObject3 sends single-material
 * renderers to one renderer on the target and gives each multi-material renderer its own child
 * under SRM4MultiMats. Each merge copies the source materials. When combine is set, it also packs
 * their main textures into one 512 atlas, remaps UVs and uses a single material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Manage SkinMeshRenderer 
/// </summary>
public class MgrCombineSkin
{
	#region
	private const int COMBINE_TEXTURE_MAX = 512;
	private const string COMBINE_DIFFUSE_TEXTURE = "_MainTex";
	#endregion

	public static bool CombineObject(Transform trsfSKR, Transform trsfBone, SkinnedMeshRenderer[] meshes, ref List<Material> materials, bool combine = false)
	{
		return MgrCombineSkin.CombineObject3(trsfSKR.gameObject, trsfBone.gameObject, meshes, ref materials, combine);
	}

	#region kit
	public static void SetParent(Transform src, Transform parent)
	{
		// worldPositionStays is false, and then the local transform is reset so the child sits
		// exactly at the parent's origin.
		src.SetParent(parent, false);
		src.localPosition = Vector3.zero;
		src.localEulerAngles = Vector3.zero;
		src.localScale = Vector3.one;
	}

	private static void ClearChild(Transform src)
	{
		// DestroyImmediate lowers childCount at once. A deferred Destroy would leave the count
		// unchanged, and the loop would not end.
		while (src.childCount > 0) {
			UnityEngine.Object.DestroyImmediate(src.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// Builds a slash path by walking up the parents until it reaches a transform named strEnd
	/// (case-insensitive) or the root, and leaves that stopping transform out. Example: Hand under
	/// Arm under Root, with strEnd Root and val x, gives Arm/Hand/x.
	/// </summary>
	private static string PStr4Hierarchy(Transform trsf, string strEnd, string val)
	{
		const string format = "{0}/{1}";
		if (trsf) {
			if (string.IsNullOrEmpty(strEnd) || !trsf.name.Equals(strEnd, StringComparison.OrdinalIgnoreCase)) {
				val = string.Format(format, trsf.name, val);
				return trsf.parent ?
					MgrCombineSkin.PStr4Hierarchy(trsf.parent, strEnd, val) : val;
			}
			return val;
		}
		return val;
	}

	/// <summary>
	/// True for a null renderer, for one with no mesh or no material slots, and for one whose
	/// materials are all null.
	/// </summary>
	public static bool IsEmptySMR(SkinnedMeshRenderer smr)
	{
		if (smr) {
			if (smr.sharedMesh == null) {
				return true;
			}
			Material[] arrMat = smr.sharedMaterials;
			int slen = arrMat.Length;
			if (slen == 0) {
				return true;
			}
			for (int i = 0; i < slen; ++i) {
				if (arrMat[i]) {
					return false;
				}
			}
		}
		return true;
	}


	static readonly Color Col_Rim_Def = new Color32(0xff, 0xff, 0xff, 0b1000_1100);
	static readonly Vector4 V4_Rim_Def = new Vector4(0f, 0f, 1f, 0f);


	/// <summary>
	/// Each rim property is set only if the material's shader has it, so materials on other shaders
	/// keep their values.
	/// </summary>
	private static void ReRim(Material mat, float min = 0.65f, float max = 1f)
	{
		if (mat == null) {
			return;
		}

		if (mat.IsKeywordEnabled("TCP2_RIMDIR")) {
			mat.EnableKeyword("TCP2_RIMDIR");
		}

		if (mat.HasProperty("_RimMin")) {
			mat.SetFloat("_RimMin", min);
		}

		if (mat.HasProperty("_RimMax")) {
			mat.SetFloat("_RimMax", max);
		}

		if (mat.HasProperty("_RimColor")) {
			mat.SetColor("_RimColor", Col_Rim_Def);
		}

		if (mat.HasProperty("_RimDir")) {
			mat.SetVector("_RimDir", V4_Rim_Def);
		}
	}

	#endregion

	public static bool CombineObject(GameObject gobSMR, GameObject gobjBone, SkinnedMeshRenderer[] meshes, ref List<Material> materials, bool combine = false)
	{
		int sLen = 0;
		List<Transform> alistBone = new List<Transform>();
		alistBone.AddRange(gobjBone.GetComponentsInChildren<Transform>(true));
		if (materials == null) {
			materials = new List<Material>();
		}
		bool isNew = false;
		List<CombineInstance> combineInstances = new List<CombineInstance>();
		List<Transform> aBones = new List<Transform>();
		List<Vector2[]> oldUV = null;
		Material newMaterial = null;
		Rect[] uvRects;
		Vector2[] newUV;
		Mesh originalMesh;
		Rect uvR;

		isNew = true;
		SkinnedMeshRenderer oldRender = null;
		int nLen = meshes.Length;
		for (int i = 0; i < nLen; ++i) {
			oldRender = meshes[i];
			sLen = oldRender.sharedMaterials.Length;
			for (int j = 0; j < sLen; ++j) {
				newMaterial = oldRender.sharedMaterials[j];
				// Copies each shared material so that later changes and destruction affect only
				// the copies.
				newMaterial = new Material(newMaterial);
				materials.Add(newMaterial);
			}

			sLen = oldRender.sharedMesh.subMeshCount;
			for (int j = 0; j < sLen; ++j) {
				CombineInstance combineInstance = default(CombineInstance);
				combineInstance.mesh = oldRender.sharedMesh;
				combineInstance.subMeshIndex = j;
				combineInstances.Add(combineInstance);
			}

			sLen = oldRender.bones.Length;
			for (int j = 0; j < sLen; ++j) {
				// Each bone is matched by name to the first transform under the bone root with
				// that name. A bone with no match is skipped, which shortens the bones array.
				for (int k = 0; k < alistBone.Count; ++k) {
					if (oldRender.bones[j].name.Equals(alistBone[k].name)) {
						aBones.Add(alistBone[k]);
						break;
					}
				}
			}
		}//end combine skin mesh renderer material

		if (combine) {
			newMaterial = new Material(materials[0]);
			ReRim(newMaterial);

			oldUV = new List<Vector2[]>();
			List<Texture2D> diffuseTextures = new List<Texture2D>();
			Texture2D uvTexture = null;
			sLen = materials.Count;
			for (int j = 0; j < sLen; ++j) {
				uvTexture = materials[j].GetTexture(COMBINE_DIFFUSE_TEXTURE) as Texture2D;
				diffuseTextures.Add(uvTexture);
			}

			Texture2D diffuse = new Texture2D(COMBINE_TEXTURE_MAX, MgrCombineSkin.COMBINE_TEXTURE_MAX, TextureFormat.RGBA32, true);
			// The j-th packed rectangle is used for the j-th combine instance below, so the
			// materials and the submeshes are paired by position.
			uvRects = diffuse.PackTextures(diffuseTextures.ToArray(), 0);
			newMaterial.mainTexture = diffuse;

			originalMesh = null;
			sLen = combineInstances.Count;
			for (int j = 0; j < sLen; ++j) {
				originalMesh = combineInstances[j].mesh;
				newUV = originalMesh.uv;
				oldUV.Add(newUV);
				uvR = uvRects[j];
				newUV = new Vector2[newUV.Length];
				for (int k = 0; k < newUV.Length; ++k) {
					// Example: rect x 0.5, y 0, width 0.5, height 0.5 turns UV (0.2, 0.4) into
					// (0.6, 0.2).
					newUV[k].x = uvR.x + newUV[k].x * uvR.width;
					newUV[k].y = uvR.y + newUV[k].y * uvR.height;
				}
				// Writes into the shared source mesh. CombineMeshes reads these UVs, and the saved
				// oldUV arrays are written back afterwards.
				originalMesh.uv = newUV;
			}
		}

		oldRender = gobSMR.GetComponent<SkinnedMeshRenderer>();
		if (oldRender != null) {
			// Removed at once so that AddComponent below can put a fresh SkinnedMeshRenderer on
			// the same object.
			UnityEngine.Object.DestroyImmediate(oldRender);
		}

		Mesh clip = null;
		// A single mesh without atlasing is used as it is. Otherwise the submeshes are merged into
		// one when combine is set and kept separate when it is not, with no transform matrices
		// applied.
		if (!combine && 1 == meshes.Length) {
			clip = meshes[0].sharedMesh;
		} else {
			clip = new Mesh();
			clip.CombineMeshes(combineInstances.ToArray(), combine, false);
		}

		oldRender = gobSMR.AddComponent<SkinnedMeshRenderer>();
		oldRender.updateWhenOffscreen = true;
		oldRender.shadowCastingMode = ShadowCastingMode.Off;
		oldRender.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
		oldRender.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		oldRender.receiveShadows = false;
		oldRender.sharedMesh = clip;
		oldRender.bones = aBones.ToArray();

		if (combine) {
			isNew = true;
			oldRender.material = newMaterial;
			sLen = combineInstances.Count;
			for (int j = 0; j < sLen; ++j) {
				combineInstances[j].mesh.uv = oldUV[j];
			}

			if (isNew) {
				sLen = materials.Count;
				for (int i = 0; i < sLen; ++i) {
					// Once the atlas material is set, the per-slot copies are destroyed, and the
					// list then holds only the new material.
					UnityEngine.Object.Destroy(materials[i]);
				}
				materials.Clear();
				materials.Add(newMaterial);
			}
		} else {
			oldRender.materials = materials.ToArray();
		}
		return isNew;
	}

	public static bool CombineObject3(GameObject gobSMR, GameObject gobjBone, SkinnedMeshRenderer[] meshes, ref List<Material> materials, bool combine = false)
	{
		List<SkinnedMeshRenderer> salist = new List<SkinnedMeshRenderer>();
		List<SkinnedMeshRenderer> smlist = new List<SkinnedMeshRenderer>();
		SkinnedMeshRenderer smr = null;
		int nlen = meshes.Length;
		for (int i = 0; i < nlen; ++i) {
			smr = meshes[i];
			if (smr.sharedMaterials.Length > 1) {
				smlist.Add(smr);
			} else {
				salist.Add(smr);
			}
		}
		bool isNew = MgrCombineSkin.CombineObject(gobSMR, gobjBone, salist.ToArray(), ref materials, combine);

		nlen = smlist.Count;
		if (nlen > 0) {
			Transform trsfSKR = gobSMR.transform;
			// An existing holder is reused and emptied, so repeated calls do not pile up old
			// children.
			Transform trsfDup = trsfSKR.Find("SRM4MultiMats");
			GameObject gobj;
			const int layer = 22;
			if (!trsfDup) {
				gobj = new GameObject("SRM4MultiMats");
				trsfDup = gobj.transform;
				gobj.layer = layer;
				MgrCombineSkin.SetParent(trsfDup, trsfSKR);
			} else {
				MgrCombineSkin.ClearChild(trsfDup);
			}
			MatAttr matAttr = null;
			for (int i = 0; i < nlen; ++i) {
				smr = smlist[i];
				gobj = new GameObject(smr.name);
				gobj.layer = layer;
				matAttr = gobj.AddComponent<MatAttr>();
				matAttr.materials = new List<Material>();
				// Each multi-material renderer is rebuilt alone on its own object, with combine
				// left false so its material slots stay separate.
				matAttr.m_isNewMat = MgrCombineSkin.CombineObject(gobj, gobjBone, new SkinnedMeshRenderer[] { smr }, ref matAttr.materials);
				matAttr.AddTo(trsfDup);
			}
		}
		return isNew;
	}
}
