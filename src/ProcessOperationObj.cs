/*
 * Holds inspector references to one level-up button and one unlock button.
 */
using Project;
using UnityEngine;

public class ProcessOperationObj : MonoBehaviour
{
    
    public StationLvUpButton lvUpButton;
    public ProcessUnlockButton unlockButton;

}
