/*
 * Serializable pair linking a numeric soundId to an AudioClip.
 */
using UnityEngine;  
  
[System.Serializable]    
public class StorySound {    
    public int soundId;    
    public AudioClip sound;   
}  
