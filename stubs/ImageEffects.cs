// Stand-ins for the camera image effects the scripts set. They are renderer effects: here each
// only holds its settings.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
    public float intensity;
    public float chromaticAberration;
    public float blur;
    public float blurSpread;
}

public class BloomAndLensFlares : MonoBehaviour
{
    public float bloomThreshhold;
    public float bloomIntensity;
    public float lensflareThreshhold;
    public float lensflareIntensity;
}

public class DesaturateEffect : MonoBehaviour
{
    public float rampOffsetB;
    public float desaturateAmount;
}

public class RadialBlur : MonoBehaviour
{
    public float blurStrength;
    public float blurWidth;
}

public class DepthOfFieldScatter : MonoBehaviour
{
}
