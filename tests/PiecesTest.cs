/*
 * xUnit checks on map pieces, pooled effects, camera shake and generated primitives, built on the
 * Scene base class and its Ui, Click, Frames and Ball helpers. Each test drives the game through
 * its singletons or the main screen, calls Frames a set number of times and asserts on positions,
 * active flags and components; Go loads a stage through the interface and Named picks out spawned
 * copies under a parent.
 */
using System.Linq;
using Ez.Pooly;
using PrimitivePlus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PiecesTest : Scene
{
  /// <summary>
  /// The tests read map.instance.ar_generated right after this with no Frames call between, so they
  /// rely on the go click rebuilding the map at once.
  /// </summary>
  static void Go(string stage)
  {
    Ui("main/ipf_stage").GetComponent<InputField>().text = stage;
    Click("main/bt_go");
  }

  /// <summary>
  /// Only direct children that are themselves active count, so deactivated copies left under the
  /// same parent are skipped and Assert.Empty or Assert.Single see just the live ones.
  /// </summary>
  static Transform[] Named(Transform t, string name) =>
    Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == name && c.gameObject.activeSelf).ToArray();

  [Fact]
  public void ShakeReturnsTheCameraToRest()
  {
    Transform c = cam.instance.transform;
    Vector3 rest = c.localPosition;
    cam.instance.shake(1);
    // The second shake starts mid-shake, yet the camera must still end at the rest position taken
    // before the first.
    cam.instance.shake(1);
    Assert.NotEqual(rest, c.localPosition);
    Frames(25);
    Assert.True((rest - c.localPosition).magnitude < 0.001f);
  }

  [Fact]
  public void EffectsDespawnAfterTheirTimeAndByAnimation()
  {
    Transform ef = Pooly.Spawn(hero.instance.ef_hitBottom, Vector3.zero, Quaternion.identity);
    // Active after 48 frames and inactive after 51, so the effect's lifetime runs out between
    // those counts; the next spawn must then hand back the same instance.
    Frames(48);
    Assert.True(ef.gameObject.activeSelf);
    Frames(3);
    Assert.False(ef.gameObject.activeSelf);
    Assert.Same(ef, Pooly.Spawn(hero.instance.ef_hitBottom, Vector3.zero, Quaternion.identity));
    // Frames at timeScale 0 must not use up the effect's time: it stays active through 60 of them,
    // then ends within 51 more.
    Time.timeScale = 0;
    Frames(60);
    Assert.True(ef.gameObject.activeSelf);
    Time.timeScale = 1;
    Frames(51);
    Assert.False(ef.gameObject.activeSelf);

    ef = Pooly.Spawn(hero.instance.ef_hitBottom, Vector3.zero, Quaternion.identity);
    // An ef_ani under the effect and aimed at it must put the effect away at once, with no frames
    // run.
    ef_ani ani = new GameObject("ani").AddComponent<ef_ani>();
    ani.transform.SetParent(ef);
    ani.destroy_target = ef;
    ani.ani_destory();
    Assert.False(ef.gameObject.activeSelf);
  }

  [Fact]
  public void PiecesSpawnTheirPrefabs()
  {
    Go("1.1");
    // Skip(1) leaves out the start piece; the next five must all be copies of the stage's prefab.
    var pieces = map.instance.ar_generated.Skip(1).Take(5).Select(g => g.transform).ToList();
    Assert.All(pieces, p => Assert.Equal("1.1(Clone)", p.name));
    foreach (Transform p in pieces)
    {
      Transform b = Assert.Single(Named(p, "block(Clone)"));
      // The block must stand over the piece's spawn marker in x and z; its height is not compared.
      Assert.Equal(p.Find("spawn").position.z, b.position.z, 3);
      Assert.Equal(p.Find("spawn").position.x, b.position.x, 3);
    }
    Go("1.5");
    foreach (GameObject p in map.instance.ar_generated.Skip(1).Take(5))
    {
      Transform f = Assert.Single(Named(p.transform, "flag(Clone)"));
      Assert.Equal(p.transform.Find("flag").position, f.position);
    }
  }

  [Fact]
  public void ColumnsStandAtPlainPiecesInTheChapterKind()
  {
    Frames(1);
    var plain = map.instance.ar_generated.Where(g => g.GetComponent<map_cell>() != null).ToList();
    Transform[] cols = Named(map.instance.box_column, "column0(Clone)");
    // The default map has two plain pieces (those with map_cell), and each gets one column0 copy
    // at its column marker, in the same order.
    Assert.Equal(2, plain.Count);
    Assert.Equal(2, cols.Length);
    for (int i = 0; i < 2; i++) Assert.Equal(plain[i].transform.Find("column").position, cols[i].position);
    Go("2");
    Frames(1);
    // In stage 2's chapter no active column0 copy is left, and a single column1 stands instead.
    Assert.Empty(Named(map.instance.box_column, "column0(Clone)"));
    Assert.Single(Named(map.instance.box_column, "column1(Clone)"));
  }

  [Fact]
  public void MovingBlocksWaitThenMoveUnderTheTargetBox()
  {
    Go("1.5");
    Frames(1);
    Transform box = map.instance.box_target;
    Assert.Equal(5, box.childCount);
    Vector3 start = box.GetChild(0).position;
    // Still at its start after 30 frames in all but moved after 40, so the blocks wait before
    // moving.
    Frames(29);
    Assert.Equal(start, box.GetChild(0).position);
    Frames(10);
    Assert.NotEqual(start, box.GetChild(0).position);
  }

  [Fact]
  public void LightFollowsWheelsTurnAndPlatformPanelsHide()
  {
    hero.instance.transform.position = new Vector3(1, 3, 10);
    Frames(1);
    Assert.Equal(Ball, game.instance.ar_light[0].transform.position);
    Transform wheel = hero.instance.box_skin.GetChild(0).GetComponent<skin>().ar_wheel[0];
    Quaternion r = wheel.localRotation;
    Frames(1);
    Assert.NotEqual(r, wheel.localRotation);
    Assert.False(Ui("onlyIOS").gameObject.activeSelf);
    Assert.False(Ui("quit").gameObject.activeSelf);
  }

  /// <summary>
  /// A heart is expected to get a sphere collider, as the sphere does.
  /// </summary>
  [Theory]
  [InlineData(PrimitivePlusType.Cube, typeof(BoxCollider))]
  [InlineData(PrimitivePlusType.Sphere, typeof(SphereCollider))]
  [InlineData(PrimitivePlusType.Heart, typeof(SphereCollider))]
  public void PrimitivesGetMeshMaterialAndCollider(PrimitivePlusType type, System.Type collider)
  {
    GameObject g = PrimitivePlusObject.CreatePrimitivePlus(type);
    Assert.Equal(type.ToString(), g.name);
    Mesh mesh = g.GetComponent<MeshFilter>().sharedMesh;
    Assert.Equal(type.ToString(), mesh.name);
    Assert.NotEmpty(mesh.vertices);
    // The index count must be a whole number of triangles, three indices each, and above zero.
    Assert.Equal(0, mesh.triangles.Length % 3);
    Assert.NotEmpty(mesh.triangles);
    Assert.NotNull(g.GetComponent<MeshRenderer>().sharedMaterial);
    Assert.Equal(collider, g.GetComponent<Collider>().GetType());
    Assert.NotNull(g.GetComponent<PrimitivePlusMaterial>());
  }
}
