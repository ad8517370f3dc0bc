/*
 * Supplies new materials built on the hidden motion vectors shader, looking the shader up by name
 * once and caching it.
 */
using UnityEngine;

public class MotionVectorMaterialFactory
{
    static Shader m_motionVectorShader;
    public static Shader MotionVectorShader
    {
        get
        {
            // Unity's null test also treats a destroyed shader as missing, so it gets looked up
            // again.
            if (!m_motionVectorShader)
            {
                m_motionVectorShader = Shader.Find("Hidden/Motion Vectors");
            }
            return m_motionVectorShader;
        }
    }

    public static Material NewMaterial()
    {
        return new Material(MotionVectorShader);
    }
}
