/*
 * Shatters this object's mesh into one physics-driven GameObject per triangle when a bullet hits,
 * then slows time briefly and destroys the original. Each shard gets its own three-vertex mesh,
 * collider and rigidbody.
 */
using UnityEngine;
using System.Collections;

public class SplitMeshIntoTriangles : MonoBehaviour
{
	
	IEnumerator SplitMesh()
	{
		MeshFilter MF = GetComponent<MeshFilter>();
		MeshRenderer MR = GetComponent<MeshRenderer>();
		Mesh M = MF.mesh;
		
		
		Vector3[] verts = M.vertices;
		Vector3[] normals = M.normals;
		Vector2[] uvs = M.uv;
		
		for (int submesh = 0; submesh < M.subMeshCount; submesh++)
		{
			int[] indices = M.GetTriangles(submesh);
			
			// Indices come in threes, one triangle each; a 12-index submesh yields 4 shards.
			for (int i = 0; i < indices.Length; i += 3)
			{
				Vector3[] newVerts = new Vector3[3];
				Vector3[] newNormals = new Vector3[3];
				Vector2[] newUvs = new Vector2[3];
				for (int n = 0; n < 3; n++)
				{
					int index = indices[i + n];
					
					newVerts[n] = verts[index];
					newUvs[n] = uvs[index];
					newNormals[n] = normals[index];
				}
				
				Mesh mesh = new Mesh();
				mesh.vertices = newVerts;
				mesh.normals = newNormals;
				mesh.uv = newUvs;
				
				// Listing the triangle in both windings makes each shard visible from front and
				// back.
				mesh.triangles = new int[] { 0, 1, 2,2,1,0 };
				
				GameObject GO = new GameObject("Triangle " + (i/3));
				GO.transform.position = transform.position;
				GO.transform.rotation = transform.rotation;
				Debug.Log("local scale : "+transform.localScale);
				GO.transform.localScale = transform.localScale/40.0f;
				GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
				GO.AddComponent<MeshFilter>().mesh = mesh;
				GO.AddComponent<BoxCollider>();
				GO.AddComponent<Rigidbody>().AddExplosionForce(10.0f, transform.position, 1);
				// Each shard lives a random 5 to 10 seconds.
				Destroy(GO, 5.0f + Random.Range(0.0f, 5.0f));
			}
		}
		
		MR.enabled = false;
		Time.timeScale = 0.2f;// Start slowmotion
		// WaitForSeconds uses scaled time, so at timeScale 0.2 this wait lasts about 4 real
		// seconds.
		yield return new WaitForSeconds(0.8f);
		Time.timeScale = 1.0f;// Restore the slowmotion
		Destroy(this.gameObject);
	}
	
	public void BulletHitToGlass()
	{
		// SplitMesh disables the renderer before its first wait, so a later hit on the same object
		// does not split it again.
		if (GetComponent<MeshRenderer>().enabled)
			StartCoroutine(SplitMesh());
	}
}
