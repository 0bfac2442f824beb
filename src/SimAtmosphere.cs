/*
 * Each physics step derives temperature, pressure and density from the aircraft's altitude using a
 * constant lapse rate. At 0 m, density is 0.00348 * 101325 / 288.15 ≈ 1.224 kg/m³.
 */
using UnityEngine;

public class SimAtmosphere : MonoBehaviour
{
	public SimAircraft aircraft;
	private float altitude;
	public float temperature;
	public float pressure;
	public float density;

	void FixedUpdate()
	{
		altitude = aircraft.altitude;
		temperature = 288.15f - 0.0065f * altitude;
		float pb = 1 - 0.0065f * altitude / 288.15f;
		pressure = 101325f * Mathf.Pow(pb, 5.25f);
		density = 0.00348f * pressure / temperature;
	}
}
