// Stand-in for Unity's Standard Assets image effects: no renderer. RenderDistortion sets the
// material's angle, center and radius and copies the source to the destination.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        private Material m_Material;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(shader)); }
        }
    }

    public static class ImageEffects
    {
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
        {
            material.angle = angle;
            material.center = center;
            material.radius = radius;
            Graphics.Blit(source, destination, material);
        }
    }
}
