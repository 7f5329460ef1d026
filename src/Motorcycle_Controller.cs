using UnityEngine;

/// <summary>
/// The bike's controller. GamePlayDesign's touch buttons set these inputs; driving the bike from
/// them is the physics engine's work and is not rebuilt here.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour
{
    public bool isAccBtn, isBrakeBtn, isLeftBtn, isRightBtn, isJump, isNos;
}
