/*
 * Builds and maintains a flat ribbon mesh along a 2D polyline, with a width, optional closing, U
 * coordinates that follow distance along the path, a V band picked from a number of divisions, and
 * colors blended along the path. Property setters only record how much of the mesh is stale, in
 * one ordered dirty state. Nothing is rebuilt until ManualUpdate runs CleanDirty, which picks the
 * cheapest rebuild that covers that state and then resets it to NotDirty. Each point owns four
 * vertices, two duplicated left/right pairs, so UV-only and color-only passes can rewrite the
 * cached arrays without touching triangles. Awake decides whether to reuse, restore or recreate
 * the serialized mesh.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class BlotsLineRenderer : MonoBehaviour
{
    /// <summary>
    /// Values are ordered by rebuild cost. SetState only ever raises the state, and CleanDirty
    /// treats each value as covering the work of those below it, except that UVs and Colors combine
    /// into DirtyUVsColors.
    /// </summary>
    private enum State
    {
        NotDirty,
        DirtyUVs,
        DirtyColors,
        DirtyUVsColors,
        DirtyPositions,
        DirtyAll
    }

    //serialized

    [HideInInspector]
    [SerializeField]
    private Vector2[] _points;

    /// <summary>
    /// Sum of the segment lengths, kept by UpdateLength whenever points is set. It normalizes the
    /// color gradient and is the U distance used at the last point.
    /// </summary>
    [SerializeField] [HideInInspector]
    private float path_length;

    [SerializeField] [HideInInspector]
    private float _width = 0.1f;

    [SerializeField] [HideInInspector]
    private float _uScale = 1f;

    [HideInInspector]
    [SerializeField]
    private bool _manualUV = false;

    [HideInInspector]
    [SerializeField]
    private int _manualUVDivisions = 16;

    [HideInInspector]
    [SerializeField]
    private int _manualUVSlectedDivision = 0;

    /// <summary>
    /// Gradient stops sampled by Utils.MultiLerp from the first point to the last.
    /// </summary>
    [SerializeField] [HideInInspector]
    private Color[] _vertexColors = new Color[2] { Color.green, Color.red };

    [SerializeField] [HideInInspector]
    private Mesh mesh;

    [SerializeField] [HideInInspector]
    private bool _closed;

    [HideInInspector]
    [SerializeField]
    private float _vOffset;

    // runtime
    [SerializeField] [HideInInspector]
    private State state = State.DirtyAll;

    /// <summary>
    /// Working copies of the mesh arrays, four entries per point. They are not serialized, so after
    /// a reload they must be refilled by RestoreCache or CreateBuffers before a partial rebuild
    /// writes into them.
    /// </summary>
    private Vector3[] vertices;
    private Vector2[] uvs;
    private Color[] colors;

    public Vector2[] points
    {
        get { return _points; }
        set
        {
            // A segment needs at least two points. Invalid input is logged and ignored, and the
            // old points stay in place.
            if (value == null || value.Length < 2)
            {
                Debug.LogError("Dont set null or few points for my BlotRenderer!");
                return;
            }

            // With the same point count, buffer sizes and triangles stay valid, so a position
            // rebuild is enough. A new count, or a full rebuild already pending, needs DirtyAll.
            if (_points != null && _points.Length == value.Length && state <= State.DirtyPositions)
                SetState(State.DirtyPositions);
            else
                SetState(State.DirtyAll);

            _points = value;
            UpdateLength();
        }
    }

    /// <summary>
    /// Example: points (0,0), (3,4), (3,10) give 5 + 6 = 11.
    /// </summary>
    private void UpdateLength()
    {
        path_length = 0f;
        for (int i = 0; i < _points.Length - 1; i++)
        {
            var p0 = _points[i];
            var p1 = _points[i + 1];
            var vec = p1 - p0;
            float distance = vec.magnitude;
            path_length += distance;
        }
    }

    public float width
    {
        get { return _width; }
        set
        {
            // Non-positive widths and repeated values are ignored.
            if (value > 0f && value != _width)
            {
                _width = value;
                SetState(State.DirtyPositions);
            }
        }
    }

    public bool closed
    {
        get { return _closed; }
        set
        {
            if (_closed != value)
            {
                _closed = value;
                SetState(State.DirtyPositions);
            }
        }
    }

    public bool manualUV
    {
        get { return _manualUV; }
        set
        {
            if (_manualUV != value)
            {
                _manualUV = value;
                SetState(State.DirtyUVs);
            }
        }
    }

    public int manualUVDivisions
    {
        get { return _manualUVDivisions; }
        set
        {
            // Zero or negative counts are rejected, which keeps 1/divisions finite in CalcUVsAt.
            if (value > 0 && value != _manualUVDivisions)
            {
                _manualUVDivisions = value;
                SetState(State.DirtyUVs);
            }
        }
    }

    public int manualUVSelectedDivision
    {
        get { return _manualUVSlectedDivision; }
        set
        {
            if (value != _manualUVSlectedDivision)
            {
                _manualUVSlectedDivision = value;
                SetState(State.DirtyUVs);
            }
        }
    }

    public float uScale
    {
        get { return _uScale; }
        set
        {
            if (value > 0 && value != _uScale)
            {
                _uScale = value;
                SetState(State.DirtyUVs);
            }
        }
    }

    public float vOffset
    {
        get { return _vOffset; }
        set
        {
            if (value != _vOffset)
            {
                // The value is stored clamped to [0,1], while the comparison above uses the
                // unclamped value.
                _vOffset = Mathf.Clamp01(value);
                SetState(State.DirtyUVs);
            }
        }
    }

    public Color[] vertexColors
    {
        get { return _vertexColors; }
        set
        {
            // There is no change check, so every assignment marks colors dirty.
            _vertexColors = value;
            SetState(State.DirtyColors);
        }
    }

    /// <summary>
    /// Pulls the arrays back from the serialized mesh. UV and color passes index into them per
    /// point, and ShiftUVsAt reads vertices, so both need current data.
    /// </summary>
    void RestoreCache()
    {
        vertices = mesh.vertices;
        uvs = mesh.uv;
        colors = mesh.colors;
    }

    void CreateNewMesh()
    {
        var meshFilter = GetComponent<MeshFilter>();
        meshFilter.mesh = (mesh = new Mesh());
        // The random suffix from 0 to 9999 helps tell meshes apart by name, but it does not make
        // names unique.
        mesh.name = name + "_msh_" + Random.Range(0, 10000);
    }

    /// <summary>
    /// Scans every active BlotsLineRenderer and returns false if any other one references the same
    /// Mesh object.
    /// </summary>
    bool IsUnique(Mesh mesh)
    {
        BlotsLineRenderer[] renderers = FindObjectsOfType<BlotsLineRenderer>();
        foreach (var renderer in renderers)
        {
            if (renderer != this && renderer.mesh == mesh)
                return false;
        }

        return true;
    }

    void Awake()
    {
        // this happens if we just copy<->paste our component in editor mode
        // we have link to the earlier mesh then
        if (Application.isEditor && mesh)
        {
            if (IsUnique(mesh))
                RestoreCache();
            else
            {
                // we need to clone the mesh for our new object
                CreateNewMesh();
                // Forces a full rebuild so the new mesh gets buffers, triangles and geometry at
                // once instead of waiting for a later ManualUpdate.
                state = State.DirtyAll;
                ManualUpdate();
            }
        }
        else // standart awake
        {
            // In the editor, or without a serialized mesh, a normal awake builds a fresh mesh; in a
            // player the serialized mesh is reused.
            if (Application.isEditor || !mesh)
            {
                CreateNewMesh();
                state = State.DirtyAll;
            }
            else if (mesh)
                RestoreCache();
        }
    }

    /// <summary>
    /// The public entry that applies pending changes. With fewer than two points it only forces a
    /// full rebuild for later, and without a mesh it logs instead of rebuilding.
    /// </summary>
    public void ManualUpdate()
    {
        if (_points == null || _points.Length < 2)
            state = State.DirtyAll;
        else if (!mesh)
            Debug.Log("Manual update failed because no mesh yet");
        else if (state != State.NotDirty)
            CleanDirty();
    }

    private void SetState(State newState)
    {
        //special case
        if ((state == State.DirtyUVs && newState == State.DirtyColors) ||
            (state == State.DirtyColors && newState == State.DirtyUVs))
        {
            // UVs plus Colors is the one pair whose union is not simply the larger value, so it
            // maps to the combined state.
            state = State.DirtyUVsColors;
            return;
        }

        // Otherwise the larger pending work is kept. For example, DirtyPositions followed by
        // DirtyUVs stays DirtyPositions, because that rebuild rewrites UVs too.
        if (state < newState)
            state = newState;
    }

    void CreateIndexes()
    {
        int n = _points.Length;

        // Two triangles per segment, so n = 3 points gives 12 indices.
        int[] indexes = new int[(n - 1) * 3 * 2];

        for (int i = 0; i < n - 1; i++)
        {
            int ip = i * 6;
            // Segment i joins the second pair of point i (4i+2 left, 4i+3 right) to the first pair
            // of point i+1 (4i+4, 4i+5). For n = 3 the triangles use vertices 2–5 and 6–9, so
            // vertices 0, 1, 10 and 11 are not referenced.
            int istart = 2 + i * 4;

            indexes[ip + 0] = 0 + istart;
            indexes[ip + 1] = 2 + istart;
            indexes[ip + 2] = 1 + istart;

            indexes[ip + 3] = 3 + istart;
            indexes[ip + 4] = 1 + istart;
            indexes[ip + 5] = 2 + istart;
        }

        mesh.triangles = indexes;
    }

    void CreateBuffers()
    {
        int n = _points.Length;
        // Four vertices per point: the pair that ends the incoming segment and the pair that
        // starts the outgoing one.
        int n_v = n * 4;

        vertices = new Vector3[n_v];
        uvs = new Vector2[n_v];
        colors = new Color[n_v];
        // Clearing first drops the old triangles, so assigning arrays of a new size leaves no
        // index past the vertex count.
        mesh.Clear();
    }

    // division per uv: x along the path, y within the selected 1/division band
    void CalcUVsAt(int i, float path_so_far)
    {
        //forced dependent recalculation
        //bad design?
        int prev = 4 * i;
        int p0 = prev + 1;
        int p2 = prev + 2;
        int p3 = prev + 3;

        // Example: 16 divisions with selected division 2 give V from 0.125 to 0.1875.
        float segment_y = 1.0f / manualUVDivisions;

        uvs[prev].y = segment_y * manualUVSelectedDivision;
        uvs[p0].y = segment_y * (manualUVSelectedDivision + 1);

        // U grows with distance along the path, scaled by uScale and shifted by vOffset. Both
        // pairs of a point get identical UVs here, before ShiftUVsAt separates them.
        float x_coord = _uScale * path_so_far + _vOffset;

        uvs[prev].x = uvs[p0].x = x_coord;
        uvs[p2] = uvs[prev];
        uvs[p3] = uvs[p0];
    }

    void ShiftUVsAt(int i, Vector2 segment)
    {
        int prev = 4 * i;
        int p0 = prev + 1;
        int p2 = prev + 2;
        int p3 = prev + 3;

        // Projects the left vertex's offset from its point onto the incoming segment direction.
        // This gives how far that corner lies ahead of or behind the point along the path.
        Vector2 v0 = Utils.ToVector2(vertices[prev]) - _points[i];
        float magn = Vector2.Dot(segment, v0) / segment.magnitude;
        var deltaU = magn * _uScale;
        // Moves U by that amount in opposite directions on the left and right sides, and opposite
        // again between the ending and starting pair, so the texture follows the actual corner
        // positions at joins. This reads vertices, so positions for point i must already be
        // computed.
        uvs[prev].x += deltaU;
        uvs[p0].x -= deltaU;
        uvs[p2].x -= deltaU;
        uvs[p3].x += deltaU;
    }

    void CalcColorsAt(int i, float path_so_far)
    {
        // All four vertices of a point share one color, sampled at the point's fraction of
        // path_length. For example, 3 of 12 units gives 0.25.
        int prev = 4 * i;
        int p0 = prev + 1;
        int p2 = prev + 2;
        int p3 = prev + 3;

        // forced dependent recalculation
        // bad design?
        colors[prev] = colors[p0] = colors[p2] = colors[p3] =
            Utils.MultiLerp(_vertexColors, path_so_far / path_length);
    }

    void CalculateVertexAt(int i, Vector2 lo, Vector2 ro)
    {
        int prev = 4 * i;
        int p0 = prev + 1;
        int p2 = prev + 2;
        int p3 = prev + 3;

        // Both pairs sit at the same left/right positions and differ only in UVs.
        vertices[prev] = lo;
        vertices[p0] = ro;
        vertices[p2] = lo;
        vertices[p3] = ro;
    }

    void CreateUVs()
    {
        int n = _points.Length;

        float path_so_far = 0.0f;
        // for each vertex
        CalcUVsAt(0, path_so_far);

        // Only interior points get ShiftUVsAt here. The end points are shifted below, and only for
        // a closed path.
        for (int i = 1; i < n - 1; i++)
        {
            Vector2 segment = _points[i] - _points[i - 1];
            path_so_far += segment.magnitude;

            CalcUVsAt(i, path_so_far);
            ShiftUVsAt(i, segment);
        }

        // The last point uses path_length directly, which equals the accumulated sum.
        CalcUVsAt(n - 1, path_length);

        if (closed)
        {
            // When closed, the last point is shifted using its incoming segment, and the first
            // point using the segment from the second-to-last point.
            ShiftUVsAt(n - 1, _points[n - 1] - _points[n - 2]);
            ShiftUVsAt(0, _points[0] - _points[n - 2]);
        }

        mesh.uv = uvs;
    }

    void CreateColors()
    {
        // for each vertex
        float path_so_far = 0f;
        CalcColorsAt(0, path_so_far);
        // Runs through the last point inclusive, so the final color is sampled at 1.
        for (int i = 1; i < _points.Length; i++)
        {
            Vector2 segment = _points[i] - _points[i - 1];
            path_so_far += segment.magnitude;

            CalcColorsAt(i, path_so_far);
        }

        mesh.colors = colors;
    }

    void CreateUVsColors()
    {
        //DirtyUVs & DirtyColors
        int n = _points.Length;
        // Same walk as CreateUVs, with each point's color computed in the same pass.
        float path_so_far = 0.0f;

        CalcUVsAt(0, path_so_far);
        CalcColorsAt(0, path_so_far);

        for (int i = 1; i < n - 1; i++)
        {
            Vector2 segment = _points[i] - _points[i - 1];
            path_so_far += segment.magnitude;

            CalcUVsAt(i, path_so_far);
            ShiftUVsAt(i, segment);

            CalcColorsAt(i, path_so_far);
        }

        CalcUVsAt(n - 1, path_length);
        CalcColorsAt(n - 1, path_length);

        if (closed)
        {
            ShiftUVsAt(n - 1, _points[n - 1] - _points[n - 2]);
            ShiftUVsAt(0, _points[0] - _points[n - 2]);
        }

        mesh.uv = uvs;
        mesh.colors = colors;
    }

    void CreateUVsColorsPositions()
    {
        // get our vertices positions
        var offsets = Utils.GenerateTwoOffsets(_points, _width, _closed);

        int n = _points.Length;
        //make the vertices
        float path_so_far = 0f;
        // offsets[0] and offsets[1] hold the two side lines from Utils.GenerateTwoOffsets, one
        // entry per point. In every step the vertices are written before ShiftUVsAt, because it
        // reads vertices[4i].
        CalculateVertexAt(0, offsets[0][0], offsets[1][0]);
        CalcUVsAt(0, path_so_far);
        CalcColorsAt(0, path_so_far);
        for (int i = 1; i < n - 1; i++)
        {
            Vector2 segment = _points[i] - _points[i - 1];
            path_so_far += segment.magnitude;

            CalculateVertexAt(i, offsets[0][i], offsets[1][i]);
            CalcUVsAt(i, path_so_far);
            ShiftUVsAt(i, segment);
            CalcColorsAt(i, path_so_far);
        }

        CalculateVertexAt(n - 1, offsets[0][n - 1], offsets[1][n - 1]);
        CalcUVsAt(n - 1, path_length);
        CalcColorsAt(n - 1, path_length);

        if (closed)
        {
            // The closing shifts run after all vertices exist, since point 0's shift needs its
            // vertex and a segment taken from the end of the path.
            ShiftUVsAt(n - 1, _points[n - 1] - _points[n - 2]);
            ShiftUVsAt(0, _points[0] - _points[n - 2]);
        }

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.colors = colors;
    }

    void RecalculateBounds()
    {
        // Bounds follow the new vertices. Normals are recomputed too, which relies on triangles
        // already being set.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    void CleanDirty()
    {
        switch (state)
        {
            case State.NotDirty:
                break;
            case State.DirtyUVs:
                CreateUVs();

                break;
            case State.DirtyColors:
                CreateColors();

                break;
            case State.DirtyUVsColors:
                CreateUVsColors();

                break;
            case State.DirtyPositions:
                CreateUVsColorsPositions();
                RecalculateBounds();

                break;
            case State.DirtyAll:
                // Order matters: buffers are sized for the new count, then geometry is written,
                // then the triangles that index into it, then bounds and normals.
                CreateBuffers();
                CreateUVsColorsPositions();
                CreateIndexes();
                RecalculateBounds();

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // Reset only after a pass finishes, so an exception leaves the state pending.
        state = State.NotDirty;
    }

    void OnDestroy()
    {
        // Frees the mesh held by this renderer. DestroyImmediate also works in edit mode, where
        // this component runs too.
        DestroyImmediate(mesh);
    }
}
