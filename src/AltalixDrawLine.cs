/*
 * Animates a line growing through a chain of points as a mesh on this object's MeshFilter, one
 * straight segment at a time. StartDraw builds an empty mesh and appends the first segment's quad
 * with its far end collapsed onto its start. Each FixedUpdate then slides that far end toward the
 * next point at m_Speed units per second. When a segment ends, the next quad is appended; after
 * the last one the component disables itself and raises d_OnDrawFinish.
 */
using UnityEngine;
using System;

public class AltalixDrawLine : MonoBehaviour {
	public Transform[] m_Point;
	public float m_LineSize;
    public float m_Speed;
    private Mesh m_mesh;
    public float m_NowTime;
    private float m_MaxTime;
    /// <summary>
    /// Corners of the segment being drawn: 0 and 1 are the start's lower and upper corners, 2 and 3
    /// the end's.
    /// </summary>
    private Vector3[] m_NowRect;
    private Int32 m_NowLineIndex;
    public Action d_OnDrawFinish;
    void FixedUpdate()
    {
        m_NowTime += Time.deltaTime;
        if (m_NowTime > m_MaxTime)
        {
            Vector3[] vertices = m_mesh.vertices;
            // Snap the far corners onto the segment end so the lerp leaves no gap; leftover time
            // carries into the next segment.
            vertices[m_NowLineIndex * 4 + 2] = m_NowRect[2];
            vertices[m_NowLineIndex * 4 + 3] = m_NowRect[3];
            m_mesh.vertices = vertices;
            m_NowTime -= m_MaxTime;
            ++m_NowLineIndex;

            // With n points there are n - 1 segments, so an index past n - 2 means every segment
            // is drawn.
            if (m_NowLineIndex > m_Point.Length - 2)
            {
                enabled = false;
                if (d_OnDrawFinish != null)
                    d_OnDrawFinish();
                return;
            }
            else
            {
                m_MaxTime = (m_Point[m_NowLineIndex + 1].localPosition - m_Point[m_NowLineIndex].localPosition).magnitude / m_Speed;
                AddLine(m_Point[m_NowLineIndex].localPosition, m_Point[m_NowLineIndex + 1].localPosition);
            }
            
        }
        else
        {
            // Example: points 10 units apart at speed 5 give m_MaxTime 2; after 0.5 s, t is 0.25
            // and the far corners sit 2.5 units along.
            float t = m_NowTime / m_MaxTime;
            Vector3[] vertices = m_mesh.vertices;
            vertices[m_NowLineIndex * 4 + 2] = Vector3.Lerp(m_NowRect[0], m_NowRect[2], t);
            vertices[m_NowLineIndex * 4 + 3] = Vector3.Lerp(m_NowRect[1], m_NowRect[3], t);
            m_mesh.vertices = vertices;
        }

        
    }
    Vector3[] GetVertices(Vector3 i_start, Vector3 i_end, float i_size)
    {
         // Thickness is offset only along local Y, whatever the segment's direction.
         Vector3 offY = new Vector3(0, i_size * 0.5f, 0);
     
        return new Vector3[] { i_start - offY, i_start + offY, i_end - offY, i_end + offY };



    }

	public void StartDraw()
	{

        // A fresh mesh on each call discards any earlier drawing, so the line restarts from the
        // first point; at least two points are needed.
        m_mesh = new Mesh();
        m_mesh.vertices = new Vector3[0];
        m_mesh.uv = new Vector2[0];
        m_mesh.triangles = new int[0];
        GetComponent<MeshFilter>().mesh = m_mesh;

        m_NowLineIndex = 0;
       
        m_NowTime = 0;
        m_MaxTime = (m_Point[m_NowLineIndex + 1].localPosition - m_Point[m_NowLineIndex].localPosition).magnitude / m_Speed;
        AddLine(m_Point[m_NowLineIndex].localPosition, m_Point[m_NowLineIndex + 1].localPosition);
        
        enabled = true;
        gameObject.SetActive(true);
    }
	[ContextMenu("ShowPayLine")]
    public void ShowLine()
    {
        StartDraw();

    }
	[ContextMenu("offPayLine")]
	public void CloseLine()
	{
        enabled = false;
        gameObject.SetActive(false);
    }
  
    void AddLine(Vector3 i_start, Vector3 i_end)
    {
        m_NowRect  = GetVertices(i_start, i_end, m_LineSize);
        // The new quad's far corners start on its near corners, giving zero length until
        // FixedUpdate stretches them.
        m_mesh.vertices = ResizeArray(m_mesh.vertices, new Vector3[] { m_NowRect[0], m_NowRect[1], m_NowRect[0], m_NowRect[1] });
        Vector2[] uv = new Vector2[m_mesh.vertices.Length];

        for (int i = 0; i < uv.Length; ++i)
        {
            if (i % 4 == 0)
                uv[i] = new Vector2(0.001f, 0.001f);
            else if (i % 4 == 1)
                uv[i] = new Vector2(0.001f, 0.999f);
            else if (i % 4 == 2)
                uv[i] = new Vector2(0.999f, 0.001f);
            else if (i % 4 == 3)
                uv[i] = new Vector2(0.999f, 0.999f);
        }
        m_mesh.uv = uv;

        // Triangles are rebuilt for every quad so far, and quad i uses vertices 4i to 4i+3, so
        // m_NowLineIndex must already name the new segment. Index 1 gives 12 entries, the second
        // quad being (4,5,6) and (5,6,7).
        int[] triangleArray = new int[(m_NowLineIndex + 1) * 6];
        for ( int i = 0; i < m_NowLineIndex + 1; ++i)
        {
            triangleArray[i * 6] = i * 4;
            triangleArray[i * 6 + 1] = i * 4 + 1;
            triangleArray[i * 6 + 2] = i * 4 + 2;
            triangleArray[i * 6 + 3] = i * 4 + 1;
            triangleArray[i * 6 + 4] = i * 4 + 2;
            triangleArray[i * 6 + 5] = i * 4 + 3;
        }

        m_mesh.triangles = triangleArray;
    }

   static T[] ResizeArray<T>(T[] i_old, T[] i_add)
    {
        T[] newArray = new T[i_old.Length + i_add.Length];
        for (int i = 0; i < i_old.Length; ++i)
            newArray[i] = i_old[i];
        for (int i = 0; i < i_add.Length; ++i)
            newArray[i_old.Length + i] = i_add[i];
        return newArray;
    }

}
