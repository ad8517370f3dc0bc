using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void MotionVectorMaterialUsesTheMotionVectorShader()
    {
        Material material = MotionVectorMaterialFactory.NewMaterial();
        Assert.Equal("Hidden/Motion Vectors", material.shader.name);
    }
}
