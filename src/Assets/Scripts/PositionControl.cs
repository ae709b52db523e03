/*
 * Moves this object by a speed vector every FixedUpdate and publishes the result in the static
 * pos, which other scripts read through getPosition. Update samples the active terrain's heightmap
 * to get the ground height h and the inair flag, and FixedUpdate then uses both for gravity and
 * ground snapping. Nothing moves until enable() is called; while disabled, FixedUpdate holds the
 * object at the origin. In flymode, Controller elevation and azimuth steer the speed.
 */
using UnityEngine; 

public class PositionControl : MonoBehaviour {

	private const float G = -0.0015f;
	private const float DEADZONE = 2.5f;
	private const float MAXSPEED = 0.5f;

	private static Vector3 pos;

	private Terrain terr;
	private Terrain pterr;
	private float[,] heights;

	private bool flymode = false;

	private int tw;
	private int th;
	private float tz;
	private float tx;

	private float fY;
	private float z0;
	private float z1;

	private float h;
	private float ph;
	private float px;
	private float py;
	private float ax;
	private float ay;

	private bool inair;
	private int y;
	/// <summary>
	/// The heightmap column used for ground height; it stays at 128 unless flymode recomputes it.
	/// </summary>
	private int x = 128;

	private Vector3 speed = new Vector3 (0, 0, 0);
	private Vector3 tmpv3 = Vector3.zero;

	public void quitLevel() {
		 APIGateway.UnityStartScene (0);
	}

	private bool fupenabled = false;

	public void enable() {
		fupenabled = true;
	}

	public void disable() {
		fupenabled = false;
	}

	public void enableFlymode() {
		flymode = true;
	}

	public static Vector3 getPosition() {
		return pos;
	}

	/// <summary>
	/// When activeTerrain is the same object as pterr, the terrain is reassigned but the cached
	/// heights are reused rather than reloaded.
	/// </summary>
	private void initTerrain() {
		if (terr != null) {
			return;
		}
		terr = Terrain.activeTerrain;
		if (terr != null && terr != pterr) {
			tw = terr.terrainData.heightmapWidth;
			th = terr.terrainData.heightmapHeight;
			tz = terr.terrainData.size.z;
			tx = terr.terrainData.size.x;
			Debug.Log ("Terrain found: " + terr.name + "(" + tw + "," + th + ") " + tx);
			heights = terr.terrainData.GetHeights (0, 0, tw, th);
			pterr = terr;
		}
	}


	void FixedUpdate () {

		if (!fupenabled) {
			transform.position = Vector3.zero; // force a transform to activate player or opengl context error
			pos = transform.position;
			return;
		} 

		if (!terr) {
			return; // fly mode has no terrain
		}

		// Flymode: old tilt!
		if (flymode) {

			x = Mathf.FloorToInt ((Controller.getPosition ().x + 5.1f) / tx * th) + th / 2;
			// Both angles are wrapped into -180..180, e.g. an azimuth of 350 gives (530 % 360) -
			// 180 = -10.
			py = -((Controller.getElevation () + 180) % 360 - 180); // doh!
			px = (Controller.getAzimuth () + 180) % 360 - 180;

			py += 10.0f;

			// trim x axis so we dont go too far
			if (x < th / 2 - 24) {
				ax = 0.5f;
			} else if (x > th / 2 + 24) {
				ax = -0.5f;
			} else {
				// Outside the dead zone of 2.5 degrees, a positive angle accelerates by 1 and a
				// negative one by -16.
				ax = Mathf.Abs (px) > DEADZONE ? px > 0 ? 1.0f : -16.0f : 0.0f;
			}

			if (Controller.getPosition ().y > 170.0f) {
				speed.y = -0.1f;
			} else {
				ay = Mathf.Abs (py) > DEADZONE ? py > 0 ? 1.0f : -16.0f : 0.0f;
			}
			// With no steering while in the air, the speed is damped: for speed.x = 0.2, ax = -20,
			// and ax/100 cancels speed.x to 0 in one step.
			if (inair && ax == 0) {
				if (Mathf.Abs (speed.x) > MAXSPEED) {
					ax = speed.x > 0 ? -MAXSPEED : MAXSPEED;
				} else {
					ax = -speed.x*100.0f;
				}
			}
			speed.x += ax/100;
			speed.x = Mathf.Clamp (speed.x, -MAXSPEED, MAXSPEED);
			if (!inair) {
				speed.x = speed.x / 2;
			}

			speed.y += ay/100;
			speed.y = Mathf.Clamp (speed.y, -MAXSPEED, MAXSPEED);


		}

		// Gravity
		if (inair) {
			speed.y += G;
		} else {
			// On the ground, a falling speed is reset to a single gravity step so it cannot build
			// up.
			if (speed.y < 0) {
				speed.y = G;
			}
		}

		// Position
		transform.position += speed;

		pos = transform.position;

		// Ground detection
		if (!inair) {
			ph = transform.position.y;
			// Moves halfway toward the ground height, e.g. ph = 10 and h = 11 gives 10.5.
			if (Mathf.Abs (ph-h) > 0.05) {
				tmpv3.x = transform.position.x;
				tmpv3.y = (ph + h) / 2.0f;
				tmpv3.z = transform.position.z;
				transform.position = tmpv3;
				pos = transform.position;
			}
		}

	}

	void Update() {


		if (!fupenabled) {

			return;
		}

		if (terr == null) {
			initTerrain ();
		}
		if (terr == null) {
			Debug.Log ("No terr");
			return;
		}

		// Terrain height		
		fY = terr.transform.position.z/-tz*tw;
		y = Mathf.FloorToInt (fY);

		if (y<0) {
			return;
		}
		// Past the last row, the terrain is cleared so initTerrain looks up activeTerrain again on
		// the next Update.
		if (y>=tw) {
			terr = null;
			return;
		}

		z0 = (800.0f*heights [y, x]); // z scale (split diff)
		if (y+1 >= tw) {
			z1 = z0;
		} else {
			z1 = (800.0f*heights [y + 1, x]);
		}
		// Linear interpolation between rows y and y+1, scaled by 800; for fY = 256.5, h lies
		// midway between the two rows.
		h = z0 + (z1 - z0) * (fY - y);






		// Ground detection
		inair = transform.position.y > h;
		if (!inair) {
			ph = transform.position.y;
			if (Mathf.Abs (ph-h) > 0.05) {
				tmpv3.x = transform.position.x;
				tmpv3.y = (ph + h) / 2.0f;
				tmpv3.z = transform.position.z;
				transform.position = tmpv3;
				pos = transform.position;
			}
		}

	}

}
