/*
 * Runs the cube scene through the test engine and checks four things: the cube sits at a fixed
 * position, its scale is a whole number from 1 to 4, its colour and rotation change over two runs
 * and the colour returns after two more, and Space leaves one clone at the origin with its own
 * material.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CubeTests
{
    [Fact]
    public void CubeStandsAtCubePosCyclesColoursAndSpaceLeavesOneFreshCubeAtTheOrigin()
    {
        Scenes.CubeScene();
        Engine.Frame();
        GameObject cube = GameObject.Find("Cube");
        Material material = cube.GetComponent<Renderer>().material;
        Assert.Equal("(3.00, 1.00, 2.00)", cube.transform.position.ToString());
        float scale = cube.transform.localScale.x;
        Assert.True(scale == MathF.Round(scale) && scale >= 1 && scale <= 4);
        string colour = material.color.ToString();
        Quaternion turn = cube.transform.rotation;
        Engine.Run(2);
        Assert.NotEqual(colour, material.color.ToString());
        Assert.NotEqual(turn, cube.transform.rotation);
        Engine.Run(2);
        Assert.Equal(colour, material.color.ToString());

        Engine.Press(KeyCode.Space);
        Engine.Frame();
        Engine.Frame();
        // Single throws unless exactly one object remains, so the original cube must be gone.
        GameObject fresh = Engine.Objects.Single();
        Assert.Equal("Cube(Clone)", fresh.name);
        Assert.Equal("(0.00, 0.00, 0.00)", fresh.transform.position.ToString());
        Assert.NotSame(material, fresh.GetComponent<Renderer>().material);
    }
}
