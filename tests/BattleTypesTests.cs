using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTypesTests
{
    static void Near(Vector3 want, Vector3 got)
    {
        Assert.True(Vector3.Distance(want, got) < 1e-3f, want + " expected, got " + got);
    }

    static ColliderPlane Plane(float x0, float z0, float x1, float z1, float nx, float nz)
    {
        return new ColliderPlane { _vec_0 = new Vector3(x0, 0, z0), _vec_1 = new Vector3(x1, 0, z1), _vecNormal = new Vector3(nx, 0, nz) };
    }

    // The four walls of the 1x1 square centred on (x,0,z), normals outward.
    static List<ColliderPlane> Square(float x, float z)
    {
        return new List<ColliderPlane>
        {
            Plane(x - 0.5f, z - 0.5f, x - 0.5f, z + 0.5f, -1, 0), Plane(x + 0.5f, z + 0.5f, x + 0.5f, z - 0.5f, 1, 0),
            Plane(x - 0.5f, z - 0.5f, x + 0.5f, z - 0.5f, 0, -1), Plane(x + 0.5f, z + 0.5f, x - 0.5f, z + 0.5f, 0, 1),
        };
    }

    [Fact]
    public void SegmentDistanceAndSlide()
    {
        Vector3 a = Vector3.zero, b = new Vector3(4, 0, 0);
        Assert.Equal(2f, ColliderMath2D.MinDistance_0(a, b, new Vector3(1, 5, 2)), 3);   // beside it, y ignored
        Assert.Equal(5f, ColliderMath2D.MinDistance_0(a, b, new Vector3(7, 0, 4)), 3);   // past its end
        Near(new Vector3(0.6f, 0, 0), ColliderMath2D.MoveVec(new Vector3(0.6f, 0, 0.8f), new Vector3(0, 0, -1)));
    }

    [Fact]
    public void CircleAgainstTurnedRectangle()
    {
        Rectangle rect = new Rectangle { m_vec3Center = new Vector3(3, 0, 7), m_rect = new Rect() };
        rect.m_rect.x = 2.5f; rect.m_rect.y = 6.5f; rect.m_rect.width = 1; rect.m_rect.height = 1;
        Circle cir = new Circle { m_vec3Center = new Vector3(3.65f, 0, 7), m_fRadius = 0.1f };
        Assert.False(ColliderMath2D.CirToRectangleCollider(cir, rect));   // 0.15 from the edge at x 3.5
        rect.m_fAngle = 45;
        Assert.True(ColliderMath2D.CirToRectangleCollider(cir, rect));    // the turned corner reaches x 3.71
    }

    [Fact]
    public void NearestNormal()
    {
        Vector3 west = new Vector3(2.2f, 0, 7);
        Near(new Vector3(-1, 0, 0), ColliderMath2D.NearestNormal(Square(3, 7), new Vector3(1, 0, 0), west, new Vector3(3, 0, 7)));
        Near(Vector3.zero, ColliderMath2D.NearestNormal(Square(3, 7), new Vector3(-1, 0, 0), west, new Vector3(3, 0, 7)));   // moving away
        // Beside the east wall, moving along it: only the nearest wall counts, not the north one whose normal it opposes.
        Near(Vector3.zero, ColliderMath2D.NearestNormal(Square(3, 7), new Vector3(0, 0, -1), new Vector3(3.9f, 0, 7.3f), new Vector3(3, 0, 7)));
    }

    [Fact]
    public void GridIndicesNeighboursAndOutside()
    {
        TestWorld.Init();
        SceneInterface.Instance.InitAStarData(new MapGridData { m_cols = 4, m_rows = 3 });
        Assert.Equal(9, SceneInterface.Instance.GetIndex(1, 2));
        SceneInterface.Instance.SetGridWalkable(1, 1, false);
        Assert.Equal(new List<int> { 1, 4, 5 }, SceneInterface.Instance.GetNearNodes(0, 0));   // blocked (1,1) included
        Assert.Null(SceneInterface.Instance.Astar.GetNode(0, 3));
        Assert.Equal(-1, SceneInterface.Instance.GetIndex(new Vector3(4.2f, 0, 0)));   // GetCell clamps to x 4, one past the grid
    }

    class TestHero : Hero
    {
        public TestHero(Vector3 pos, Vector3 dir)
        {
            _resModel = new GameObject("hero");
            m_camParent = _resModel.transform;
            Position = pos;
            _bhtreeData = new FighterBHTreeData();
            _bhtreeData.SetClientMoveData(dir);
        }
    }

    // One battle frame for a hero at pos moving along dir; returns the direction collision leaves it.
    static Vector3 Step(Vector3 pos, Vector3 dir)
    {
        SceneManager.Instance.m_hero = new TestHero(pos, dir);
        SceneManager.Instance.Update();
        return SceneManager.Instance.m_hero.BHTreeData.m_vectCollisionMoveDir;
    }

    [Fact]
    public void HeroStopsAndSlidesAtWalls()
    {
        TestWorld.Init();
        // 6x4 cells from (0,0,0) toward -z; an obstacle at cell (3,1), world (3,0,-1).
        SceneInterface.Instance.InitAStarData(new MapGridData { m_cols = 6, m_rows = 4 });
        BallCmdModel.Instance.MapID = uint.MaxValue;   // no collider file: the obstacle's mesh is added below
        CollisionCheckMgr.Instance.Clear();
        CollisionCheckMgr.Instance.Init();
        int box = SceneInterface.Instance.GetIndex(3, 1);
        ColliderUnit.Instance.m_ColliderData.DicMsg[box] = new PhyColliderMesh { _vecPoint = new Vector3(3, 0, -1), _listTotalPlanes = Square(3, -1) };
        SceneManager.Instance.NPCDic[box] = new Npc { _Info = new NpcInfo { _npcConfig = new NPCConfig() } };
        MainEntry.MoveByServer = false;
        try
        {
            Near(Vector3.zero, Step(new Vector3(-0.2f, 0, -1), new Vector3(-1, 0, 0)));            // head-on at the map's west border
            Near(new Vector3(0, 0, 0.7071f), Step(new Vector3(-0.2f, 0, -1), new Vector3(-0.7071f, 0, 0.7071f)));   // slides along it
            Near(Vector3.zero, Step(new Vector3(2.2f, 0, -1), new Vector3(1, 0, 0)));              // head-on at the obstacle
            Near(new Vector3(0, 0, 1), Step(new Vector3(2.2f, 0, -1), new Vector3(0.7071f, 0, 0.7071f)));   // slides along it
            Near(new Vector3(1, 0, 0), Step(new Vector3(1.2f, 0, -1), new Vector3(1, 0, 0)));      // free, nothing within reach
        }
        finally
        {
            MainEntry.MoveByServer = true;
            CollisionCheckMgr.Instance.Clear();
            SceneManager.Instance.NPCDic.Remove(box);
            SceneManager.Instance.m_hero = null;
        }
    }
}
