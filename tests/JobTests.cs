/*
 * Drives the scripts through Program's host: each test calls Build for a fresh scene, holds keys
 * with Run for a count of 1/60 s frames, then reads the player's body and move script, its nav
 * field and the camera. The expected numbers come from Build's settings, such as mass 0.05, thrust
 * 0.1 and turnSpeed 3, worked through those frames.
 */
using System;
using UnityEngine;
using Xunit;

// one class: the stand-in's scene is shared, so these run one at a time
public class JobTests
{
    /// <summary>
    /// Each reads from the current scene, so it must be used after Build.
    /// </summary>
    static PlayerMove Move => Program.player.GetComponent<PlayerMove>();
    static Rigidbody2D Body => Program.player.GetComponent<Rigidbody2D>();
    static GravityEffect Field => Program.field.GetComponent<GravityEffect>();
    static Vector3 Position => Program.player.transform.position;
    static Transform Planet => GameObject.FindGameObjectWithTag("Gravitational Body").transform;

    [Fact]
    public void FlyTurnsByTurnSpeedAndThrustsAlongUp()
    {
        Program.Build();
        Program.Run("left 10");
        // turnSpeed 3 over 10 frames gives 30 degrees.
        Assert.Equal(30f, Program.player.transform.eulerAngles.z, 3);
        Program.Run("space 10");
        // At 30 degrees up is (-0.5, 0.866), so thrust along it from the origin keeps x / y at
        // -tan 30°, about -0.577.
        Assert.Equal(-MathF.Tan(MathF.PI / 6f), Position.x / Position.y, 3);
    }

    [Fact]
    public void LandedNeitherTurnsNorThrusts()
    {
        Program.Build();
        Move.Landed = true;
        Program.Run("left+space 10");
        Assert.Equal(0f, Program.player.transform.eulerAngles.z);
        // Compared through Vector3's Equals, so within 1e-5 of the origin.
        Assert.Equal(Vector3.zero, Position);
    }

    [Theory]
    [InlineData(3f, 2.94f)] // 0.1 * (3 - 1.2) against the motion, for one frame
    [InlineData(2f, 2f)]
    public void BrakesOnlyAboveSpeed2point2(float speed, float after)
    {
        Program.Build();
        Body.velocity = new Vector2(speed, 0f);
        Program.Run("none 2");
        // The force 0.18 over mass 0.05 for 1/60 s removes 0.06 from 3.
        Assert.Equal(after, Body.velocity.x, 3);
    }

    [Fact]
    public void EscapeQuits()
    {
        Program.Build();
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Program.Run("escape 1");
        // Removed so that later quitting events do not reach this local.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void LandsOnPlanetAndJumpsOffWithFiftyTimesThrust()
    {
        Program.Build("0,-3,2");
        // The ground keeps its solid collider, so only the tag differs from the run after the
        // second Build.
        GameObject.FindGameObjectWithTag("Landable Body").tag = "Untagged";
        Program.Run("none 120");
        Assert.False(Move.Landed); // resting on ground that is not landable
        Program.Build("0,-3,2");
        Program.Run("none 120");
        Assert.True(Move.Landed);
        Assert.Equal(-0.08f, Body.centerOfMass.y);
        // Planet at y -3 with radius 2, plus the player's 0.5: PutBack rests the centre at -3 +
        // 2.5 = -0.5.
        Assert.Equal(-0.5f, Position.y, 3);
        Program.Run("left 10");
        Assert.InRange(Program.player.transform.eulerAngles.z, 0.1f, 1f); // a small tilt, not a turn
        Program.Run("space 1");
        Program.Run("none 1");
        Assert.False(Move.Landed);
        Assert.Equal(new Vector2(0f, 0f), Body.centerOfMass);
        Assert.InRange(Body.velocity.y, 1.6f, 1.7f); // 50 * 0.1 / 0.05 in one frame
    }

    [Fact]
    public void JumpIsPlainThrustWhenMoving()
    {
        Program.Build("0,-3,2");
        Program.Run("none 120");
        Body.velocity = new Vector2(1f, 0f);
        Program.Run("none 1");
        Program.Run("space 1");
        Program.Run("none 1");
        // Plain thrust adds only 0.1 / 0.05 / 60, about 0.033.
        Assert.InRange(Body.velocity.y, 0f, 0.1f);
    }

    [Fact]
    public void LandLowersCentreOfMass()
    {
        Program.Build();
        Move.Land();
        Move.Land();
        // Each Land lowers it by 0.08.
        Assert.Equal(-0.16f, Body.centerOfMass.y, 3);
        Assert.True(Move.Landed);
    }

    [Fact]
    public void GravitationalBodyInFieldPullsPlayer()
    {
        Program.Build("0,-3,2");
        Program.Run("none 2"); // the field's trigger enters in the first physics step
        Assert.Equal(new[] { Planet.gameObject }, Field.bodyCount); // its "Landable Body" child, in the field too, does not join
        Assert.Equal(-0.05f * 2f / 3f, Field.mainDown.y, 4);
        Program.Run("none 10");
        Assert.True(Position.y < -0.01f);
        Vector2 strongest = Field.mainDown;
        Planet.position = new Vector3(0f, -5f, 0f);
        Program.Run("none 1");
        // With the planet 5 away, -0.05 * 2 / 5 = -0.02, weaker than the -0.0333 at 3 away, so
        // mainDown stays.
        Assert.Equal(-0.05f * 2f / 5f, Field.down.y, 3);
        Assert.Equal(strongest, Field.mainDown);
    }

    [Fact]
    public void CameraFramesPlanetsAndPlayer()
    {
        Program.Build("0,-3,2");
        Program.Run("none 2");
        // bounds (-0.5, -3.5) to (0.5, 0.5): the smallest margin 0.0625 at size 4; midpoint (0, -1.5) half way to the player
        Assert.Equal(3.9375f, Camera.main.orthographicSize, 3);
        // Half way from the player at (0, 0) to the midpoint (0, -1.5) gives y -0.75; z stays -10.
        Assert.Equal(new Vector3(0f, -0.75f, -10f), Program.camera.transform.position);
    }

    [Theory]
    [InlineData("0,-1.2,0.1", 3f)]
    [InlineData("0,-20,16", 10f)]
    public void CameraSizeHeldWithinMinAndMax(string planet, float size)
    {
        Program.Build(planet);
        Program.Run("none 30");
        Assert.Equal(size, Camera.main.orthographicSize);
    }

    [Fact]
    public void PlanetLeavingFieldStopsPullAndCameraReturnsToPlayer()
    {
        Program.Build("0,-3,2");
        Program.Run("none 30");
        // 20 away is beyond the field's 5 plus the planet's 2, so the trigger exits in the next
        // step.
        Planet.position = new Vector3(0f, -20f, 0f);
        Program.Run("none 1");
        Vector2 velocity = Body.velocity;
        Vector3 position = Position; // the camera's Update runs before this frame's physics
        Program.Run("none 1");
        Assert.Empty(Field.bodyCount);
        Assert.Equal(velocity, Body.velocity);
        Assert.Equal(new[] { Program.player }, Program.camera.GetComponent<CameraControl>().trackCount);
        Assert.Equal(position + new Vector3(0f, 0f, -10f), Program.camera.transform.position);
        // With the player alone tracked, the size is 4.
        Assert.Equal(4f, Camera.main.orthographicSize);
    }
}
