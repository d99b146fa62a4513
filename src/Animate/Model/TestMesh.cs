/*
 * Builds a flat ribbon mesh on this object's MeshFilter from a list of points. Each point becomes
 * two vertices offset diagonally in the XZ plane, and each pair of neighbouring points is joined
 * by two triangles. U runs along the path while V spans the ribbon's width.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestMesh : MonoBehaviour {

    public int pitchId;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void initSprite(List<Vector3> tarject)
    {
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        Mesh mesh = meshFilter.mesh;

        Vector3[] points = tarject.ToArray();


        // With n points there are 2n vertices and 2n-2 triangles, so 3 points give 6 vertices, 4
        // triangles and 12 indices.
        int numTriangles = points.Length * 2 - 2;
        int[] tri = new int[numTriangles * 3];
        Vector3[] newVertices = new Vector3[points.Length * 2];

        float width = 0.03f;
        
        Vector3 offset1 = new Vector3(-1, 0, 1) * width;
        Vector3 offset2 = new Vector3(1, 0, -1) * width;
        for (int i = 0; i < points.Length; i ++ )
        {
            newVertices[i * 2] = points[i] + offset1; 
            newVertices[i * 2 + 1] = points[i] + offset2; 
        }        

        mesh.vertices = newVertices;



        // Each step fills one quad: i=0 writes (0,1,2) and (2,1,3), and i=2 writes (2,3,4) and
        // (4,3,5).
        for (int i = 0; i < numTriangles; i += 2)
        {
            tri[i * 3 + 0] = i;
            tri[i * 3 + 1] = i + 1;
            tri[i * 3 + 2] = i + 2;

            tri[i * 3 + 3] = i + 2;
            tri[i * 3 + 4] = i + 1;
            tri[i * 3 + 5] = i + 3;
        }
        
        mesh.triangles = tri;

        Vector2[] newUV = new Vector2[ points.Length * 2];
        for (int i = 0; i < points.Length; i++)
        {   
            // U is i/n, so with 4 points it runs 0, 0.25, 0.5, 0.75.
            newUV[2 * i].x = (float)i/points.Length;
            newUV[2 * i].y = 0;
            newUV[2 * i + 1].x = (float)i/points.Length;
            newUV[2 * i + 1].y = 1;
        }
        
        mesh.uv = newUV;
        mesh.RecalculateNormals();

    }
}
