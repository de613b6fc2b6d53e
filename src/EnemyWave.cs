using UnityEngine;

/// <summary>
/// One wave's ships, the waypoints they follow and how long they stay before leaving.
/// </summary>
[System.Serializable]
public class Wave
{
	public EnemyShip[] ships;
	public Vector3[] waypoints;
	public float timeOut = 10;
}

/// <summary>
/// Sends a wave's ships a short time apart and tells the level when the wave's last ship is gone.
/// </summary>
public class EnemyWave : MonoBehaviour
{
	public Wave[] waves;
	public float shipInterval = 0.8f;
	private int waveIndex;
	private int shipIndex;
	private int shipsLeft;

	public int getMaxWave ()
	{
		return waves.Length - 1;
	}

	public void initEnemies (int wIndex)
	{
		waveIndex = wIndex;
		shipIndex = 0;
		shipsLeft = waves [waveIndex].ships.Length;
		InvokeRepeating ("sendShip", 0, shipInterval);
	}

	private void sendShip ()
	{
		Wave wave = waves [waveIndex];
		EnemyShip ship = Instantiate (wave.ships [shipIndex]);
		if (ship is EnemyShipGift) {
			ship.setGiftIndex (shipIndex);
		}
		ship.startShip (shipIndex, wave.waypoints, wave.timeOut);
		shipIndex++;
		if (shipIndex >= wave.ships.Length) {
			CancelInvoke ("sendShip");
		}
	}

	public void decreaseShip ()
	{
		shipsLeft--;
		if (shipsLeft == 0) {
			GameManager.getInstance ().getScene ().nextWave ();
		}
	}
}
