/*
 * Keeps a tribe's member objects in a list and passes each add, replace and remove on to the
 * SkinScript component on mainCamera. The population count is the list's length.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitList : MonoBehaviour
{
    public List<GameObject> tribeMembers;
    public Camera mainCamera;
    
    void Start()
    {
        
    }

    void Update()
    {

    }

    public int GetPopCount()
    {
        return tribeMembers.Count;
    }

    public void AddMember(GameObject member)
    {
        tribeMembers.Add(member);
        mainCamera.GetComponent<SkinScript>().AddTribeMember(member);
    }

    public void ReplaceMember(GameObject scavenger, GameObject upgrade)
    {
        // Inserting at the scavenger's index before removing it keeps the upgrade in the same
        // slot. For example, with the scavenger at index 2, the upgrade goes in at 2, the
        // scavenger moves to 3, and then it is removed.
        tribeMembers.Insert(tribeMembers.IndexOf(scavenger), upgrade);
        tribeMembers.Remove(scavenger);
        mainCamera.GetComponent<SkinScript>().ReplaceMember(scavenger, upgrade);
    }

    public void RemoveMember(GameObject member)
    {
        tribeMembers.Remove(member);
        mainCamera.GetComponent<SkinScript>().RemoveTribeMember(member);
    }
}
