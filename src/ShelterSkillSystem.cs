/*
 * The shelter's perks, its children, and which of them the handbook's perks page offers, by id in
 * the page's order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShelterSkillSystem : TemporalSingleton<ShelterSkillSystem>
{
    [SerializeField] private List<int> availablePerksIds = new List<int>();

    public List<BasicPerk> GetShelterAvailablePerks()
    {
        List<BasicPerk> perks = GetComponentsInChildren<BasicPerk>(true).ToList();
        return availablePerksIds.Select(id => perks.Find(p => p.ID == id)).Where(p => p != null).ToList();
    }
}
