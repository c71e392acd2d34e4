/*
 * Records the material slots that receive the seat and crowd materials.
 */
using UnityEngine;

public class StadiumPieceModel : MonoBehaviour {

    public int seatsMaterialSlot;
    public int crowdMaterialSlot;

}
