/*
 * Builds and caches meshes of zero-area triangles, one per cell of a width-by-height grid, split
 * across several meshes so each stays under 65000 vertices. Twirl and Vortex are image effect
 * components that each pass their material, angle, centre and radius to
 * ImageEffects.RenderDistortion from OnRenderImage. GetMeshes reuses the cache while every mesh
 * exists and the cell count is unchanged, and otherwise rebuilds it through GetMesh. Cleanup
 * destroys the cached meshes and resets the array to null.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    class Triangles
    {
        private static Mesh[] meshes = null;

        // Return true if the meshes are setup and allocated
        private static bool HasMeshes()
        {
            if (meshes == null)
                return false;

            for (int i = 0; i < meshes.Length; i++)
                if (null == meshes[i])
                    return false;

            return true;
        }

        // Delete the meshes if they are setup and allocated
        static void Cleanup()
        {
            if (meshes == null)
                return;

            for (int i = 0; i < meshes.Length; i++)
            {
                if (null != meshes[i])
                {
                    Object.DestroyImmediate(meshes[i]);
                    meshes[i] = null;
                }
            }
            meshes = null;
        }

        /// <summary>
        /// Cell count the cache was built for; it is compared as a product, so a 100x60 grid and a
        /// 60x100 grid share a cache.
        /// </summary>
        private static int currentTris = 0;

        // Return the meshes, and setup them out if not done so already
        private static Mesh[] GetMeshes(int totalWidth, int totalHeight)
        {
            if (HasMeshes())
            {
                if (currentTris == totalWidth * totalHeight)
                    return meshes;
            }

            // Each mesh holds 21666 triangles of 3 vertices. For a 200x150 grid, 30000 cells give
            // a mesh count of 2: the first mesh gets 21666 triangles and the second gets 8334.
            int maxTris = 65000 / 3;
            int totalLength = totalWidth * totalHeight;
            currentTris = totalLength;

            int meshCount = Mathf.CeilToInt((1.0f * totalLength) / (1.0f * maxTris));

            meshes = new Mesh[meshCount];

            int i = 0;
            int index = 0;
            for (i = 0; i < totalLength; i += maxTris)
            {
                // The last chunk takes only the remaining cells.
                int tris = Mathf.FloorToInt(Mathf.Clamp(totalLength - i, 0, maxTris));
                meshes[index] = GetMesh(tris, i, totalWidth, totalHeight);
                index++;
            }

            return meshes;
        }

        private static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight)
        {
            Mesh m = new Mesh();
            m.hideFlags = HideFlags.DontSave;

            Vector3[] vertices = new Vector3[triCount * 3];
            Vector2[] uvs = new Vector2[triCount * 3];
            Vector2[] uv1s = new Vector2[triCount * 3];

            int[] triangles = new int[triCount * 3];

            for (int i = 0; i < triCount; ++i)
            {
                int i3 = i * 3;
                int i32 = i * 3 + 1;
                int i33 = i * 3 + 2;

                // The global cell index is row-major. With totalWidth 200, index 450 is column 50,
                // row 2, which gives x 0.25 and y 2/totalHeight.
                int index = triOffset + i;

                float x = Mathf.Floor(index % totalWidth) / totalWidth;
                float y = Mathf.Floor(index / totalWidth) / totalHeight;

                // Maps the cell's 0..1 corner to the -1..1 range, at z 1.
                Vector3 pos = new Vector3(x * 2.0f - 1.0f, y * 2.0f - 1.0f, 1.0f);

                // All three vertices share one position, so the triangle has no area; only the uv
                // corners below tell them apart.
                vertices[i3] = pos;
                vertices[i32] = pos;
                vertices[i33] = pos;

                uvs[i3] = new Vector2(0.0f, 0.0f);
                uvs[i32] = new Vector2(1.0f, 0.0f);
                uvs[i33] = new Vector2(0.0f, 1.0f);


                // The second uv set carries the cell coordinate to every vertex of the triangle.
                uv1s[i3] = new Vector2(x, y);
                uv1s[i32] = new Vector2(x, y);
                uv1s[i33] = new Vector2(x, y);

                triangles[i3] = i3;
                triangles[i32] = i32;
                triangles[i33] = i33;
            }

            m.vertices = vertices;
            m.triangles = triangles;
            m.uv = uvs;
            m.uv2 = uv1s;

            return m;
        }
    }

    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Displacement/Twirl")]
    public class Twirl : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.3F, 0.3F);
        public float angle = 50;
        public Vector2 center = new Vector2(0.5F, 0.5F);

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
        }
    }

    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Displacement/Vortex")]
    public class Vortex : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.4F, 0.4F);
        public float angle = 50;
        public Vector2 center = new Vector2(0.5F, 0.5F);

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
        }
    }
}
