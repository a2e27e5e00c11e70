using UnityEngine;

/// <summary>
/// Greys the vertex colours of the mesh on this object, and puts the originals back.
/// </summary>
public class LowPolyShaderIni : MonoBehaviour {

	private Color[] oriColors;

	/// <summary>
	/// Each colour becomes its luminance times tint; the first call keeps the originals.
	/// </summary>
	public void setGrayScaleVertexColorWithTint(Color tint) {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		if (oriColors == null) {
			oriColors = mesh.colors;
		}
		Color[] greys = new Color[oriColors.Length];
		for (int i = 0; i < oriColors.Length; i++) {
			Color c = oriColors[i];
			float grey = 0.299f * c.r + 0.587f * c.g + 0.114f * c.b;
			greys[i] = new Color(grey * tint.r, grey * tint.g, grey * tint.b, c.a * tint.a);
		}
		mesh.colors = greys;
	}

	public void restoreVertexColor() {
		if (oriColors != null) {
			GetComponent<MeshFilter>().mesh.colors = oriColors;
			oriColors = null;
		}
	}
}
