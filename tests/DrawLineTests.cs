/*
 * Checks, over simulated frames, that the line mesh grows one partly drawn segment at a time and,
 * once every segment is drawn, fires the finish delegate once and disables the component.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DrawLineTests
{
	[Fact]
	public void PayLineDrawsSegmentBySegmentThenFinishesOnce()
	{
		Engine.Reset();
		var go = new GameObject("line");
		go.AddComponent<MeshFilter>();
		var line = go.AddComponent<AltalixDrawLine>();
		line.m_Speed = 100;
		line.m_LineSize = 10;
		line.m_Point = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			line.m_Point[i] = new GameObject("p" + i).transform;
			line.m_Point[i].localPosition = new Vector3(10 * i, 0, 0);
		}
		int finished = 0;
		line.d_OnDrawFinish = delegate { finished++; };

		line.StartDraw();
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		Engine.Step();
		Assert.Equal(4, mesh.vertices.Length);
		Assert.True(mesh.vertices[2].x > 0 && mesh.vertices[2].x < 10);

		Engine.Run(0.5f);
		Assert.Equal(1, finished);
		Assert.False(line.enabled);
		// Two segments of four vertices and six triangle indices each; vertex 6 is the last point
		// at x 20, lowered by half the line size of 10.
		Assert.Equal(8, mesh.vertices.Length);
		Assert.Equal(new Vector3(20, -5, 0), mesh.vertices[6]);
		Assert.Equal(12, mesh.triangles.Length);
	}
}
