/*
 * Scrolls the shared material's main texture left by 10 UV units per second, so every renderer
 * using that material scrolls too.
 */
using UnityEngine;

public class ArrowUVOffset : MonoBehaviour {

    void Update()
    {
        Material m = renderer.sharedMaterial;
        m.mainTextureOffset -= new Vector2(10, 0) * Time.deltaTime;
    }
}
