/*
 * Advances Animation states by real time instead of scaled time, so they keep moving even when
 * Time.timeScale is zero. Three lists share one index per entry: the state, its remaining time and
 * an optional end callback. playAnimation appends to all three, and Update and stopAnimation
 * remove from all three together. Update steps each entry by the real time since the previous
 * frame. It ends non-looping entries once their remaining time drops below zero, which resets the
 * state and fires the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayAnimationWhenPause : MonoBehaviour 
{
	
	private List<AnimationState> animList = new List<AnimationState>();
	/// <summary>
	/// Time left until the end for each entry, starting at length minus the state's current time.
	/// </summary>
	private List<float> animTimeFlagList = new List<float>();
	
	/// <summary>
	/// Real time at the previous Update, so each frame adds only the gap since then.
	/// </summary>
	private float lastRealTime;
	
	public delegate void AnimtionEndMethod(AnimationState anim);
	
	private List<AnimtionEndMethod> animEndDelegateList = new List<AnimtionEndMethod>();
	
	private static PlayAnimationWhenPause _instance = null;
	
	/// <summary>
	/// A second instance only logs an error and stays alive without becoming the singleton.
	/// </summary>
	void Awake()
	{
		if(_instance != null)
		{
			Debug.LogError("PlayAnimationWhenPause should be singleton");
		}
		else
		{
			_instance = this;	
		}
		lastRealTime = Time.realtimeSinceStartup;
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void Update()
	{
		float currentRealTime = Time.realtimeSinceStartup;
		float deltaRealtime = currentRealTime - lastRealTime;
		
		lastRealTime = Time.realtimeSinceStartup;
		
		// Walks backward so that RemoveAt does not shift entries that have not been visited yet.
		for(int i=animList.Count-1; i>=0; i--)
		{
			// Loop and PingPong states never end here; their remaining time just keeps falling.
			if(animTimeFlagList[i] < 0 && !isContinuousAnim(animList[i])) //at end
			{
				onAnimEnd(animList[i], animEndDelegateList[i]);

				
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt(i);
				animTimeFlagList.RemoveAt(i);

			}
			else
			{
				AnimationState anim = animList[i]; 
				anim.time += deltaRealtime;
				animTimeFlagList[i] -= deltaRealtime;
			}
		}
		
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	private bool isContinuousAnim(AnimationState anim)
	{
		return (anim.wrapMode == WrapMode.Loop || anim.wrapMode == WrapMode.PingPong);
	}
	
	public void playAnimation(AnimationState anim)
	{
		bool ok = playAnimImp(anim);
		
		if(ok)
		{
			animTimeFlagList.Add(anim.length - anim.time);
			animEndDelegateList.Add(null);	
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public void playAnimation(AnimationState anim, AnimtionEndMethod method)
	{
		bool ok  = playAnimImp(anim);
		
		if(ok)
		{
			animTimeFlagList.Add(anim.length - anim.time);
			animEndDelegateList.Add(method);	
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	
	private bool playAnimImp(AnimationState anim)
	{
		// A state that is already playing is rejected, and then playAnimation adds no time or
		// callback, which keeps the three lists aligned.
		if(animList.Contains(anim))
		{
			return false;
		}
		
		anim.enabled = true;
		anim.weight = 1;
		
		animList.Add(anim);
		
		GameFuncShow.Instance.FuncShowLogic();
		
		return true;
	}
	
	public void stopAnimation(AnimationState anim)
	{
		for(int i=0; i<animList.Count; i++)
		{
			if(animList[i] == anim)
			{
				
				// Stopping early still resets the state and runs its callback.
				onAnimEnd(animList[i], animEndDelegateList[i]);
				
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt(i);
				animTimeFlagList.RemoveAt(i);
				return;	
			}
		}	
		
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	private void onAnimEnd(AnimationState anim, AnimtionEndMethod endMetod)
	{
		//sometimes the anim did not reset, so reset here
		anim.time = 0;
		
		anim.enabled = false;
		anim.weight = 0;
		if(endMetod != null)
		{
			endMetod(anim);
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public static PlayAnimationWhenPause instance
	{
		get
		{
			// Logs an error but still returns null when no instance is set.
			if(_instance == null)
			{
				Debug.LogError("PlayAnimationWhenPause instance is null, please assgin it to a gameobject");
			}
			
			return _instance;
		}
	}
	
	void OnDestroy()
	{
		if(_instance == this)
			_instance = null;
	}
}
