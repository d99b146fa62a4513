/*
 * Exposes public attachment-point transforms for a player model. Each frame it moves the shadow
 * object under the uniform mesh.
 */
using UnityEngine;

public class PlayerModelInfo : MonoBehaviour
{
    public Animation Animator;
    public Transform BallCarryingPoint;
    public Transform HatAttachPoint;             
    public Transform LeftWrist;                  
    public Transform RightWrist;
    public Transform SmallNum;
    public Transform BigNum;

    public SkinnedMeshRenderer MeshesForUniform;

    public GameObject shadow;
    private Vector3 pos = Vector3.zero;
    void Awake()
    {
    }

    void Update()
    {
        
        pos.x = MeshesForUniform.gameObject.transform.localPosition.x;
        pos.z = MeshesForUniform.gameObject.transform.localPosition.z;
        // Height is pinned at 0.01 while x and z follow the mesh, so the shadow tracks horizontal
        // movement only.
        pos.y = 0.01f;
        shadow.transform.localPosition = pos;
    }
    void DropBat()
    {

    }
    void ThrowPitch()
    {

    }
}
