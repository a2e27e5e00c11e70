/*
 * Plays sound effects and background music in a Unity scene through one shared instance that Awake
 * registers. preloadResources must run first: it loads every configured clip from Resources into
 * allClips under its config name, and every play method reads clips from there. Looped effects
 * each get their own AudioSource on this GameObject, tracked in allLoopedSounds. One-shot effects
 * share oneShotSource. Background music plays on musicSource, and its stop position is kept in
 * tempTime so the same track can resume later. The on/off flags and volumes scale every new
 * playback, and disableSoundComp and tryToRestoreSound mute and unmute all output.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager_JW : MonoBehaviour
{
	public InitialSoundManagerFinishMessageDelegate inifinishDele;
	private float soundVolumn;
	private float musicVolumn;
	private bool isSoundOn;
	private bool isMusicOn;
	
	/// <summary>
	/// Config entry of the current background track, so setMusicVolumn can rescale it without
	/// looking it up again.
	/// </summary>
	private BeanSound bgMusicConf;
	
	//将要播放的声音存放到一个字典集里面，键是声音key，值是该声音文件
	private Dictionary<string,AudioSource> allLoopedSounds = new Dictionary<string,AudioSource>();
	//存得声音文件的字典
	private Dictionary<string,AudioClip> allClips = new Dictionary<string,AudioClip>();
	
	private AudioSource musicSource ;
	private AudioSource oneShotSource ;
	
	/// <summary>
	/// Null until playBgMusic first succeeds; disableSoundComp and tryToRestoreSound do nothing
	/// while it is null.
	/// </summary>
	private string bgMusicName;
	
	/// <summary>
	/// Seconds into bgMusicName where playback last stopped, saved by stopBgMusic.
	/// </summary>
	private float tempTime;
	
	private static SoundManager_JW INSTANCE=null;
	
	/// <summary>
	/// Returns null before any instance has run Awake; if several run Awake, the last one wins.
	/// </summary>
	public static SoundManager_JW getInstance(){
			return INSTANCE;
	}
	
	void Awake(){
		SoundManager_JW.INSTANCE =this;
		isMusicOn=isSoundOn=true;
		musicVolumn=0.6f;
		soundVolumn=1f;
		
		// Two dedicated sources are created here; looped effects add further sources of their own
		// later.
		musicSource=gameObject.AddComponent<AudioSource>();
		oneShotSource=gameObject.AddComponent<AudioSource>();
	}
	
	//预先加载资源
	public void preloadResources(){
		
		NSMutableArray soundConfig=Config.getInstance().sounds;
		foreach(BeanSound mc in soundConfig){
			//获得声音文件的名字（去掉后缀名）
			NSMutableArray sep = mc.file.componentsSeparatedByString(".");
			
			string soundPath = "soundandmusic/" + sep.objectAtIndex(0);
			
			// Resources.Load returns null when the path is missing, so the stored clip can be
			// null. Add throws on a duplicate config name.
			AudioClip clip = Resources.Load(soundPath) as AudioClip;
			allClips.Add(mc.name, clip);
		}
		// Callers wait for this callback before playing anything, since a name missing from
		// allClips makes the indexer in the play methods throw.
		inifinishDele.iniSoundManagerFinish(this);
	}
	
	//开始播放某个声音，是循环播放
	public void playLoopedSound(string name){
		playLoopedSound_willStop(name, false);
	}
	
	public void playLoopedSound_willStop(string name, bool willStopOld){
		
		if(!isSoundOn || name.isEqualToString("0"))
			return;
		
		BeanSound bsd = (BeanSound)Config.getInstance().soundsNameDic.objectForKey(name);
		if(bsd==null)
			return;
		//有重复
		if(allLoopedSounds.ContainsKey(name)){
			AudioSource oldRepeatedSource=allLoopedSounds[name];
			if(willStopOld){
				oldRepeatedSource.Stop();
				allLoopedSounds.Remove(name);
				Destroy(oldRepeatedSource);
			}else{
				return;
			}
			
		}
		
		// Effective volume is the global level times the per-sound level, e.g. 1 × 0.5 = 0.5.
		AudioSource newSource=playSingletonSound(name,true,soundVolumn*bsd.volumn);
		allLoopedSounds.Add(name,newSource);
	}
	
	private AudioSource playSingletonSound(string name, bool loop,float vol){
		
		AudioSource single = gameObject.AddComponent<AudioSource>();
        // Throws KeyNotFoundException if preloadResources has not loaded this name.
        single.clip = allClips[name];
		single.loop=loop;
		single.volume=vol;
        single.Play();
		
		//如果是非循环播放，播完后删除，这样不会占用Audiosource资源
		if(!loop)
			StartCoroutine(removeSingletonSound(single,single.clip.length-0.01f));
		// Looped sources stay until stopLoopedSound or stopAllLoopedSounds destroys them.
		return single;
	}
	
	//要播放非循环声音，播放完后将将该声音删除
	IEnumerator removeSingletonSound(AudioSource source,float delayTime){
		yield return new WaitForSeconds(delayTime);
		source.Stop();
		if (allLoopedSounds.ContainsKey(this.name))
		{
			allLoopedSounds.Remove(this.name);
		}
		Destroy(source);
	}
	//停掉一首循环播放曲子
	public void stopLoopedSound(string name){
		if(allLoopedSounds.ContainsKey(name)){
			AudioSource playSource=allLoopedSounds[name];
			playSource.Stop();
			allLoopedSounds.Remove(name);
			Destroy(playSource);
		}
	}	

	public void playConcurrent(string name){
		
		if(!isSoundOn || name.isEqualToString("0"))
			return;
		
		BeanSound bsd = (BeanSound)Config.getInstance().soundsNameDic.objectForKey(name);
		if(bsd==null)
			return;
		
		// PlayOneShot lets many clips overlap on one source without a component per sound.
		oneShotSource.PlayOneShot(allClips[name],bsd.volumn*soundVolumn);
	
	}
	
	public void playBgMusic(string name_L){
		
		if(!isMusicOn || name_L.isEqualToString("0"))
			return;
		
		//将背景音乐存储
		BeanSound bsd;
		bsd = (BeanSound)Config.getInstance().soundsNameDic.objectForKey(name_L);
		if(bsd==null)
			return;
		// Only the same track resumes where it stopped; another one starts from its beginning.
		if(!name_L.isEqualToString(bgMusicName))
			tempTime=0;
		bgMusicName=name_L;
		//用另外一个audiosource来播放背景音乐，防止被其他声音打断
		musicSource.Stop();
		musicSource.clip=allClips[name_L];
		musicSource.volume=bsd.volumn*musicVolumn;
		
		//每次继续播放背景音乐从上一次停得地方开始继续播放,防止声音音质下降
		musicSource.time=tempTime;
		
		musicSource.Play();
		musicSource.loop=true;
		bgMusicConf=bsd;
	}
	
	public void disableSoundComp(){
		// The mute flag serves as the disabled-state marker, so a second call does nothing.
		if(musicSource.mute)//已经是关了的不需要设置了
			return;
		
		if(bgMusicName==null)
			return;
		
		Debug.Log("PRIVONOR :disable sound!");
		//先停掉背景音
		stopBgMusic();
		
		oneShotSource.Stop();
		//把所有循环的音乐也都停掉
		stopAllLoopedSounds();
		
		//不然把播放音乐和音效的声音组件都禁用， 
		musicSource.mute=oneShotSource.mute=true;
		musicSource.enabled=oneShotSource.enabled=false;
		if(Camera.main!=null && Camera.main.GetComponent<AudioListener>()!=null)
			Camera.main.GetComponent<AudioListener>().enabled=false;
	}
	
	
	public void tryToRestoreSound(){
		if(!musicSource.mute)
			return;
		
		if(bgMusicName==null)
			return;
		
		Debug.Log("PRIVONOR :resmue sound!");
		//都设置为可用
		musicSource.enabled=oneShotSource.enabled=true;
		if(Camera.main!=null && Camera.main.GetComponent<AudioListener>()!=null)
			Camera.main.GetComponent<AudioListener>().enabled=true;
		BeanSound bsd = (BeanSound)Config.getInstance().soundsNameDic.objectForKey(bgMusicName);
		musicSource.mute=oneShotSource.mute=false;
		//为了保险起见将声音先暂时设置为原始大小，防止设置音量的bug
		musicSource.volume=1f;
		musicSource.volume=bsd.volumn*musicVolumn;
		oneShotSource.volume=1f*soundVolumn;
		
		//重新播放背景音乐
		playBgMusic(bgMusicName);
		//是否需要在播放玩背景之后，再停掉背景音
		if(!isMusicOn)
			stopBgMusic();
	}
	
	//停止播放背景音
	public void stopBgMusic()
	{
		
		// Only a playing source updates tempTime, so a second stop keeps the first saved position.
		if (musicSource.isPlaying)
		{
			//记录下暂停的地方
			tempTime=musicSource.time;
			musicSource.Stop();
		}
	}
	
	//改变容器的音量大小后，AudioSource的音量也会随着改变，
	//在打开声音后，SoundManager会设置一遍AudioSource的音量，所有先获得缓存中的音量大小。
	public void setSoundVolumn(float soundVolumnLocal)
	{
		// Only effects started after this call use the new value; running loops keep their old
		// volume.
		soundVolumn=soundVolumnLocal;
	}
	
	//改变背景音音量大小,和上面一样
	public void setMusicVolumn(float musicVolumnLocal)
	{
		musicVolumn=musicVolumnLocal;
		if(bgMusicConf!=null)
			musicSource.volume=musicVolumn*bgMusicConf.volumn;
	}
	
	//stop all looped Sound
	public void stopAllLoopedSounds()
	{
		foreach(KeyValuePair<string,AudioSource> kpv in allLoopedSounds)
		{
			kpv.Value.Stop();
			Destroy(kpv.Value);
		}
		// Clearing after the loop avoids changing the dictionary while it is being enumerated.
		allLoopedSounds.Clear();
	}
	
	public void setIsMusicOn(bool isMusicOnLocal)
	{
		isMusicOn=isMusicOnLocal;
		checkAndStop();
	}
	
	public void setIsSoundOn(bool isSoundOnLocal)
	{
		isSoundOn=isSoundOnLocal;
		checkAndStop();
	}

	public bool getIsMusicOn(){
		return isMusicOn;
	}
	
	public bool getIsSoundOn(){
		return isSoundOn;
	}
	
	
	public float getSoundVolmne(){
		return soundVolumn;
	}
	
	public float getMusicVolmne(){
		return musicVolumn;
	}
	
	//检查背景音和声音，是否被关掉了，进行静音处理
	private void checkAndStop()
	{
		// One-shots already playing are not stopped; they just finish.
		if(!isMusicOn)
			stopBgMusic();
		if(!isSoundOn)
			stopAllLoopedSounds();
	}
	
	public void playButtonDownSound(string soundName){
		playConcurrent(soundName);
	}
	
	public void playButtonUpSound(string soundName){
		playConcurrent(soundName);
	}
}
