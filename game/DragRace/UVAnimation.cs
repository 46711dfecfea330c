/*
 * Plays a sprite-sheet animation by moving the material's main texture offset to one tile of a
 * uvTileX × uvTileY grid chosen from elapsed time.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour {
  public int uvTileY = 4;
  public int uvTileX = 4;


  public int fps = 30;
  public Material mat;
  Vector2 size;
  Vector2 offset;
  int index = 0;
  void Start() {
  }

  void LateUpdate() {
    index = (int)(Time.time * fps);
    index = index % (uvTileY * uvTileX);

    size = new Vector2(1.0f / uvTileX, 1.0f / uvTileY);
    int u = index % uvTileX;
    int v = index / uvTileX;
    // Rows count from the top: at fps 30 and 1.2 s, frame 36 wraps to tile 4, which is column 0,
    // row 1, offset y 0.5.
    offset = new Vector2(u * size.x, 1.0f - size.y - v * size.y);

    mat.SetTextureOffset("_MainTex", offset);
    mat.SetTextureScale("_MainTex", size);
  }
}
