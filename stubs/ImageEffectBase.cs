// Stand-in for Unity's standard-asset ImageEffectBase (not its code): the material that an image
// effect draws through, made from its shader.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected Material material => effectMaterial ??= new Material(shader);
}
