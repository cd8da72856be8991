/*
 * Loads level 4 without starting the game and checks, in one pass, the scene scripts that do the
 * following: place and build wall geometry, flicker a torch, raise the music volume, tile wall
 * textures, drop a lamp, turn a sign to face the camera, hide meshes, scale a health bar, destroy
 * fireworks after a delay, and swap the player's look.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void SceneryAndEffectsDoWhatTheirCodeSays()
    {
        World.Load(4);
        var scene = World.Get<SceneManagerScript>("SceneManager");
        var outside = World.Get<OutsideWall>("OutsideWall");
        Assert.True(outside.wall1.transform.position == new Vector3(0, 4, 72.5f) && outside.wall1.transform.localScale == new Vector3(1, 8, 146));
        Assert.True(outside.wall4.transform.position == new Vector3(72.5f, 4, 0) && outside.wall4.transform.localScale == new Vector3(1, 8, 145));
        Mesh cage = World.Get<MeshFilter>("CageWall").sharedMesh;
        Assert.True(cage.vertices.Length == 8 && cage.vertices[6] == new Vector3(-3, 6, -25) && cage.triangles.Length == 12);
        Assert.Equal(new[] { 0, 1, 2 }, World.Get<MeshFilter>("GeneratedWall").sharedMesh.triangles);

        // These four changes come after the scripts have started, so the effects checked after the
        // frame loop come from their per-frame code.
        World.Get<Wall2Tiler>("TiledWall").scale_y = 3;
        World.Get<fixyscript>("Lamp").transform.position = new Vector3(5, 4, 5);
        World.Get<MeshRenderer>("HiddenMesh").enabled = true;
        World.Get<HealthIndicator>("HealthBar").setHealth(60);
        var fireworks = Object.Instantiate(scene.FireWorkPrefab);
        var light = World.Get<Light>("Torch");
        float volume = World.Get<AudioSource>("SceneManager").volume;
        int flickers = 0;
        // Counts frames in which the torch's enabled flag changes. 10 changes are expected over 30
        // frames (0.6 s), and in that time the music volume rises by 0.018, about 0.03 per second.
        for (int i = 0; i < 30; i++)
        {
            bool on = light.enabled;
            Engine.Frame(World.Step);
            flickers += on != light.enabled ? 1 : 0;
        }
        Assert.Equal(10, flickers);
        Assert.Equal(0.018f, World.Get<AudioSource>("SceneManager").volume - volume, 3);
        Material[] tiles = World.Get<MeshRenderer>("TiledWall").sharedMaterials;
        Assert.True(tiles[0].GetTextureScale("_BumpMap") == new Vector2(5, 3) && tiles[1].GetTextureScale("_BumpMap") == new Vector2(5, 1) && tiles[3].GetTextureScale("_BumpMap") == new Vector2(1, 3));
        Assert.Equal(0.5f, GameObject.Find("Lamp").transform.position.y);
        Transform sign = GameObject.Find("Sign").transform;
        Assert.True(Vector3.Angle(sign.forward, Camera.main.transform.position - sign.position) < 0.1f);
        Assert.False(World.Get<MeshRenderer>("HiddenMesh").enabled);
        Assert.All(World.Get<MeshRenderer>("HiddenModel").GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
        Transform bar = GameObject.Find("HealthBar").transform;
        // setHealth(60) gives the fill a width scale of 0.6 and the mask the remaining 0.4.
        Assert.True(bar.Find("SpriteHealth").localScale == new Vector3(0.6f, 1, 1) && bar.Find("SpriteHealthMask").localScale == new Vector3(0.4f, 1, 1));
        World.Run(1);
        // Unity's overloaded == makes a destroyed object compare equal to null, so these checks
        // show that the fireworks survive 1 s and are destroyed within 6 s.
        Assert.True(fireworks != null);
        World.Run(5);
        Assert.True(fireworks == null);

        var body = scene.player.GetComponentInChildren<SkinnedMeshRenderer>();
        var look = scene.player.GetComponent<SwitchMaterial>();
        Material ghost = scene.player.GhostMaterial;
        look.Switch(ghost, ShadowCastingMode.Off, 0.2f);
        // The second Switch call does not replace the first: the ghost material, shadows off and
        // volume 0.2 remain. Reset then restores shadows on and volume 1.
        look.Switch(scene.player.FreezeMaterial, ShadowCastingMode.On, 1);
        Assert.True(body.sharedMaterial == ghost && body.shadowCastingMode == ShadowCastingMode.Off && scene.player.GetComponent<AudioSource>().volume == 0.2f);
        look.Reset();
        Assert.True(body.sharedMaterial != ghost && body.shadowCastingMode == ShadowCastingMode.On && scene.player.GetComponent<AudioSource>().volume == 1);
    }
}
