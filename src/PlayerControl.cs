/*
 * Switches the rider between sitting on the motorbike and physics-driven bones on a crash. Awake
 * records each skinned-mesh bone's local position and angles. crashStrike detaches the rider from
 * its parent, moves it off the PlayerMoto layer, activates the bone root and pushes it with the
 * collision velocity. renewDrive and reset undo this by deactivating the root, reparenting the
 * rider and restoring every bone. setPlayerTexture stores the local position that the reset
 * restores, so it must run before a reset.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	//bone
	public Transform bonesRoot;
    Transform playerTransform;
    Vector3 originLocalPos;
    Transform playerParent;
    public Transform playerMesh;
    SkinnedMeshRenderer playerSkinnedMesh;
	
	Vector3[] bonesOriginPos, bonesOriginAngle;
	Transform[] bones;
	int len;


	string[] playerTextureName = new string[] {
		"player_01",
		"player_02",
		"player_03",
		"player_04", 
		"player_05", 
	};
	
    void Awake () {
        //bones root disable at first
        disableBonesRoot();
        playerTransform = transform;
        playerParent = transform.parent;

        
        //mat
        playerSkinnedMesh = playerMesh.GetComponent<SkinnedMeshRenderer> ();

        //bones
        bones = playerSkinnedMesh.bones;
        
        len = bones.Length;
        bonesOriginAngle = new Vector3[len];
        bonesOriginPos = new Vector3[len];
        
        for (int i = 0; i < len; i++) {
			bonesOriginAngle[i] = bones[i].localEulerAngles;
			bonesOriginPos[i] = bones[i].localPosition;
        }
	}
	


    //strike
    public void crashStrike (Vector3 relativeVelocity)
    {
        seperateFromMoto ();
        enableBonesRoot ();
        // The force is 2000 times the relative velocity; for example, (0,0,5) pushes with
        // (0,0,10000).
        bonesRoot.rigidbody.AddForce (relativeVelocity * 2000);
    }

	//for the restart
	//因为bones有改过。所以这样子移动时，physics 和bone之间会有矛盾
    void disableBonesRoot ()
    {
        bonesRoot.gameObject.SetActiveRecursively (false);

    }

    void enableBonesRoot ()
    {
        bonesRoot.gameObject.SetActiveRecursively (true);
    }
	

    //new drive
    public void renewDrive ()
    {
        disableBonesRoot ();
        resetParent ();
    }

    
    public void reset ()
    {
        renewDrive ();
    }
	
    //private
    private void resetParent ()
    {   
        playerTransform.parent = playerParent;
        // The layer only changes back while it is still Default, mirroring seperateFromMoto.
        if (playerMesh.gameObject.layer == LayerMask.NameToLayer ("Default")) {
            playerMesh.gameObject.layer = LayerMask.NameToLayer ("PlayerMoto");
        }
        playerTransform.localPosition = originLocalPos;
        playerTransform.localEulerAngles = Vector3.zero;
		for (int i = 0; i < len; i++) {
			bones[i].localEulerAngles = bonesOriginAngle[i];
			bones[i].localPosition = bonesOriginPos[i];
		}
    }
    
    private void seperateFromMoto ()
    {
        if (playerMesh.gameObject.layer == LayerMask.NameToLayer ("PlayerMoto")) {
            playerMesh.gameObject.layer = LayerMask.NameToLayer ("Default");
        }
        playerTransform.parent = null;
    }

	public void setPlayerTexture(int id)
	{
		if(GlobalData.isGoodDevice)
		{
		// On good devices the material is replaced first, so the texture below goes onto the
		// loaded material.
		Material material = Resources.Load("materials/playerTex") as Material;
		playerMesh.renderer.material = material;	
		}
		
		playerMesh.renderer.material.mainTexture = VersionMgr.instance.allRoleTex[id];
     
        originLocalPos = transform.localPosition;
	}

}
