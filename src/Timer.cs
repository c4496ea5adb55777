/// <summary>
/// Counts ticked time up to a length in seconds.
/// </summary>
public class Timer {
	private float length;
	private float elapsed;

	public Timer(float _seconds){
		length = _seconds;
	}

	public void Tick(float _deltaTime){
		elapsed += _deltaTime;
	}

	public bool IsFinished(){
		return elapsed >= length;
	}

	public void Reset(){
		elapsed = 0;
	}
}
