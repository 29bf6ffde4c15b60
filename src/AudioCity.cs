using UnityEngine;

public class AudioCity : MonoBehaviour
{
	public AudioSource traffic;

	private void Start(){
		// The volume is refreshed every 0.2 s, not every frame.
		InvokeRepeating("atualizaVolumes",0.2f,0.2f);
	}
	private void atualizaVolumes()
	{
		float maximumTrafficVolume = 1f;
		float maximumTrafficAltitude = 300f;
		// Example: at 150 ft the ratio is 0.5, so the volume is (1 − 0.5) × 0.8 = 0.4. At 300 ft and
		// above it is 0, and below 100 ft it is 0.8.
		float mixedVolumeTraffic = AltimeterScript.y / maximumTrafficAltitude;
		mixedVolumeTraffic = mixedVolumeTraffic > 1 ? 1 : mixedVolumeTraffic;
		float volumeResultForTraffic = mixedVolumeTraffic * maximumTrafficVolume;
		volumeResultForTraffic = maximumTrafficVolume - volumeResultForTraffic;
		volumeResultForTraffic = AltimeterScript.y < 100 ? 1 : volumeResultForTraffic;
		traffic.volume = volumeResultForTraffic * 0.8f;
	}

	public void playAudio(bool status){
		if(status)
			traffic.Play();
		else
			traffic.Stop();
	}
}
