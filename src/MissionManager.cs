/*
 * Base mission model: missions live in categories, and the manager tracks at most three locked
 * ones, lowest level first, with the MissionId value breaking ties. Initialize must run after the
 * categories are filled, then SelectLockedMissions, then Check. Check unlocks tracked missions,
 * removes each one from both the tracked list and its category, and calls missionUnlockListener
 * when one is set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class Mission
{
	public MissionId id{get; protected set;}
	public int level{get; protected set;}

	public virtual string name{get; protected set;}

	public MissionCategory category{get; protected set;}

	protected MissionManager cb;

	public Mission(MissionId id, string name, int level){
		this.id = id;
		this.name = name;
		this.level = level;
	}

	public virtual void Initialize(MissionManager manager, MissionCategory category){
		cb = manager;
		this.category = category;
	}

	public abstract bool IsUnlocked();

	public void NotifyUnlock(){
		if(cb.missionUnlockListener != null) cb.missionUnlockListener(this);
	}
}

public class MissionCategory
{
    protected string _name;
    public string name
    {
        get
        {
            return Localization.Get(_name);
        }
        protected set
        {
            _name = value;
        }
    }
	public bool sorted{get;protected set;}
	
	public List<Mission> missions{get;protected set;}

	public MissionCategory(string name, bool sorted, IEnumerable<Mission> missions){
		this.name = name;
		this.sorted = sorted;
		this.missions = new List<Mission>(missions);
	}
	
	public void Initialize(MissionManager manager){
		foreach(Mission mission in missions) mission.Initialize(manager, this);
	}

	/// <summary>
	/// Removes every mission whose id is in the given list and returns those missions. The --i step
	/// revisits the same index after a removal: for [A, B] with A unlocked, B shifts to index 0 and
	/// is still checked.
	/// </summary>
	public List<Mission> SetUnlockedMissions(List<MissionId> unlockedMissionIds){
		var result = new List<Mission>();
		for(int i = 0; i < missions.Count; ++i){
			var mission = missions[i];
			if(unlockedMissionIds.Contains(mission.id)){
				missions.RemoveAt(i);
				result.Add(mission);
				--i;
			}
		}
		return result;
	}

	/// <summary>
	/// Unlike MissionManager.Check, this scans the whole category and leaves the manager's
	/// lockedMissions unchanged.
	/// </summary>
	public void Check(){
		for(int i = 0; i < missions.Count; ++i){
			var mission = missions[i];
			if(mission.IsUnlocked()){
				missions.RemoveAt(i);
				mission.NotifyUnlock();
				--i;
			}
		}
	}
}

public class MissionManager
{
	public List<Mission> lockedMissions{get;protected set;}

	public Action<Mission> missionUnlockListener;
	protected List<MissionCategory> missionCategories;

	public MissionManager instance{get;private set;}
	
	public MissionManager()
	{
		instance=this;
		missionCategories = new List<MissionCategory>();
	}

	public virtual void Initialize(List<MissionId> unlockedMissionIds){
		foreach(var category in missionCategories) category.Initialize(this);
		for(int i = 0; i < missionCategories.Count; ++i){
			var category = missionCategories[i];
			category.SetUnlockedMissions(unlockedMissionIds);
		}
	}
	
	public void Check(){
		for(int i = 0; i < lockedMissions.Count; ++i){
			var mission = lockedMissions[i];
			if(mission.IsUnlocked()){
				lockedMissions.RemoveAt(i);
				mission.category.missions.Remove(mission);
				mission.NotifyUnlock();
				--i;
			}
		}
	}
	
	/// <summary>
	/// Sorted categories give only their first remaining mission and unsorted ones give all of
	/// theirs. From a fresh start, COINS_50, POINTS_1500, DISTANCE_200 and AVOID_OBSTACLE_4 share
	/// level 1, so MissionId order decides which three are kept. With fewer candidates than three,
	/// all of them are kept.
	/// </summary>
	public void SelectLockedMissions(){
		lockedMissions=new List<Mission>();
		for(int i=0; i<missionCategories.Count; i++){
			var cat = missionCategories[i].missions;
			if(missionCategories[i].sorted){
				if(cat.Count>0) lockedMissions.Add(cat[0]);
			}
			else
				lockedMissions.AddRange(cat);
		}
		lockedMissions.Sort(MissionCompare);
		lockedMissions=lockedMissions.GetRange(0,Mathf.Min(3, lockedMissions.Count));
	}
	public int MissionCompare(Mission a, Mission b){
		if(a.level ==b.level) return (int)a.id-(int)b.id;
		return a.level -b.level;
	}
}
