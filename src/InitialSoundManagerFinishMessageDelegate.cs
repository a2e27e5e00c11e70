/// <summary>
/// GameLauncher sets itself as inifinishDele, then shows its first scene from this call.
/// </summary>
public interface InitialSoundManagerFinishMessageDelegate {
	void iniSoundManagerFinish(SoundManager_JW soundManager);
}
