/*
 * Maps a sent group to a weather event by position. The entry at index n in groupsData whose id
 * matches selects meteoEvents[n], and the result is null when no entry matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft;

public class MeteoSendInSpace : MonoBehaviour
{
	public List<GroupData> groupsData;

	public List<MeteoEventData> meteoEvents;

	public MeteoEventData GetCorrespondingMeteoEvent(Group _group)
	{
		foreach (GroupData groupsDatum in groupsData)
		{
			Group groupViaId = GroupsHandler.GetGroupViaId(_group.id);
			if (groupsDatum.id == groupViaId.GetId())
			{
				return meteoEvents[groupsData.IndexOf(groupsDatum)];
			}
		}
		return null;
	}
}
