/*
 * Places both hands of the animated character on the grip points of the gun in use during Unity's
 * IK pass. GameConstants.activeCharacter, which GamePlayManager.toggleGuns sets, picks one of five
 * pairs of target transforms. Any other value falls back to the pistol pair. IKWeight scales how
 * far the hands move toward those targets.
 */
using UnityEngine;

public class IKHandling : MonoBehaviour {

    private Animator anim;
    public Transform pistolRightIKPOS;
    public Transform pistolLeftIKPOS;
    public Transform smgRightIKPOS;
    public Transform smgLeftIKPOS;
    public Transform rifleRightIKPOS;
    public Transform rifleLeftIKPOS;
    public Transform shotgunRightIKPOS;
    public Transform shotgunLeftIKPOS;
    public Transform magnumRightIKPOS;
    public Transform magnumLeftIKPOS;

    /// <summary>
    /// Ranges from 0, where the animation keeps its own hand positions, to 1, where the hands reach
    /// the targets fully.
    /// </summary>
    public float IKWeight = 1.0f;

    void Start() {
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Unity calls this only on Animators whose layer has IK Pass enabled, after Start has cached
    /// the Animator.
    /// </summary>
    void OnAnimatorIK() {
        anim.SetIKPositionWeight(AvatarIKGoal.RightHand, IKWeight);
        anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, IKWeight);

        // Values match GameConstants.activeGun as toggleGuns sets them, so case n belongs to
        // Guns[n-1]. changeGun does not change activeCharacter, so cycling guns with it leaves
        // these targets as they were.
        switch (GameConstants.activeCharacter) {
            case 1:
                anim.SetIKPosition(AvatarIKGoal.RightHand, pistolRightIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, pistolRightIKPOS.rotation);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, pistolLeftIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, pistolLeftIKPOS.rotation);

                break;

            case 2:
                anim.SetIKPosition(AvatarIKGoal.RightHand, smgRightIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, smgRightIKPOS.rotation);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, smgLeftIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, smgLeftIKPOS.rotation);
                break;

            case 3:
                anim.SetIKPosition(AvatarIKGoal.RightHand, rifleRightIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, rifleRightIKPOS.rotation);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, rifleLeftIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, rifleLeftIKPOS.rotation);
                break;

            case 4:
                anim.SetIKPosition(AvatarIKGoal.RightHand, shotgunRightIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, shotgunRightIKPOS.rotation);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, shotgunLeftIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, shotgunLeftIKPOS.rotation);
                break;

            case 5:
                anim.SetIKPosition(AvatarIKGoal.RightHand, magnumRightIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, magnumRightIKPOS.rotation);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, magnumLeftIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, magnumLeftIKPOS.rotation);
                break;
            // Any value outside 1 to 5 uses the pistol grips, as case 1 does.
            default:
                anim.SetIKPosition(AvatarIKGoal.RightHand, pistolRightIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, pistolRightIKPOS.rotation);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, pistolLeftIKPOS.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, pistolLeftIKPOS.rotation);
                break;
        }
    }

    void Update() {

    }

}
