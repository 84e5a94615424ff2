/*
 * Each frame, overwrites only the alpha of the material color named by colorName with the field a,
 * keeping its red, green and blue.
 */
using UnityEngine;

public class MaterialColorModifier : MonoBehaviour
{
	Material mat;

	void Start() {
		mat = GetComponent<Renderer>().material;
	}

	public string colorName = "_TintColor";

	public float a = 1f;

    void Update()
    {
        Color c = mat.GetColor(colorName);

        mat.SetColor(colorName, new Color(c.r, c.g, c.b, a));
    }
}
