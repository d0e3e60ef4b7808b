/*
 * Weather is a serializable lighting preset. RandomWeather applies one preset at Start, either
 * chosen at random or given by currweather. Applying a preset writes the ambient color and
 * intensity, loads the skybox material from Resources/SkyBox by name, sets the object named
 * "Directional light" and fog, and then lets ChangeSceneEffect toggle the rain object. The
 * context-menu entry SetToCurrentWeather runs the other way: it copies the scene's current
 * lighting into the currweather preset unless isLock is set. ChangeScene applies that preset.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Weather
{
    public WeatherType weathertype=WeatherType.普通;

    public string useskybox;
    public bool OpenFog = false;
    public float skylight=1.0f;
    public Color skylightColor = Color.white;
    public float light = 1.0f;
    public Color lightColor = Color.white;
    public float shadowsStrength = 1.0f;
}

public class RandomWeather : MonoBehaviour
{

    public GameObject weather_rain=null;

    public int currweather=0;
    public List<Weather> weathers = new List<Weather>();

    public bool isRandom = true;

    public bool isLock = false;

    [ContextMenu("设置到当前天气")]
    public void SetToCurrentWeather()
    {
        // An index past the list end is silently ignored.
        if(currweather >= weathers.Count)
        {
            return;
        }

        if (isLock)
        {
            Debug.LogError("当前天气处于锁定状态，请解锁后更改^-^");
            return;
        }
        else
        {
            Debug.Log("成功设置【" + currweather + "】号天气!");
        }
        // Copies live scene values into the preset, overwriting what was there.
        weathers[currweather].skylight = RenderSettings.ambientIntensity;
        weathers[currweather].skylightColor = RenderSettings.ambientSkyColor;

        var lig=GameObject.Find("Directional light").GetComponent<Light>();
        weathers[currweather].light = lig.intensity;
        weathers[currweather].lightColor = lig.color;
        weathers[currweather].shadowsStrength = lig.shadowStrength;
        // Only the material's name is stored. ChangeWeather reloads it from Resources/SkyBox, so
        // the material must exist there under the same name.
        weathers[currweather].useskybox = RenderSettings.skybox.name;
        weathers[currweather].OpenFog = RenderSettings.fog;

    }
    [ContextMenu("改变到当前天气")]
    public void ChangeScene()
    {
        if (currweather >= weathers.Count)
        {
            return;
        }
        ChangeWeather(currweather);
    }

    // Use this for initialization
    void Start()
    {
        if(isRandom)
        {
            // The integer Random.Range excludes its upper bound, so every preset index from 0 to
            // Count-1 can be chosen.
            ChangeWeather(Random.Range(0, weathers.Count));
        }
        else
        {
            ChangeWeather(currweather);
        }
    }
    /// <summary>
    /// This overload reads the list entry directly and does not range-check index.
    /// </summary>
    public void ChangeWeather(int index)
    {
        RenderSettings.ambientSkyColor = weathers[index].skylightColor;
        RenderSettings.ambientIntensity = weathers[index].skylight;
        RenderSettings.skybox = Resources.Load<Material>("SkyBox/" + weathers[index].useskybox);

        var lig = GameObject.Find("Directional light").GetComponent<Light>();
        lig.intensity= weathers[index].light ;
        lig.color= weathers[index].lightColor;
        lig.shadowStrength= weathers[index].shadowsStrength;
        RenderSettings.fog = weathers[index].OpenFog;
        ChangeSceneEffect(weathers[index]);
    }

    /// <summary>
    /// Applies the same settings as the index overload, for a preset that is not in the list.
    /// </summary>
    public void ChangeWeather(Weather weather)
    {
        RenderSettings.ambientSkyColor = weather.skylightColor;
        RenderSettings.ambientIntensity = weather.skylight;
        RenderSettings.skybox = Resources.Load<Material>("SkyBox/" + weather.useskybox);

        var lig = GameObject.Find("Directional light").GetComponent<Light>();
        lig.intensity = weather.light;
        lig.color = weather.lightColor;
        lig.shadowStrength = weather.shadowsStrength;
        RenderSettings.fog = weather.OpenFog;

        ChangeSceneEffect(weather);

    }

    public void ChangeSceneEffect(Weather weather)
    {
        // Weather types other than WeatherType.普通 and WeatherType.下雨 leave the rain object as it
        // was.
        switch (weather.weathertype)
        {
            case WeatherType.普通:
                weather_rain.SetActive(false);
                break;
            case WeatherType.下雨:
                ParticleSystem Weather = weather_rain.GetComponent<ParticleSystem>();
                // The rain's AudioSource is enabled together with the particles. Choosing
                // WeatherType.普通 silences it only by deactivating the whole object.
                weather_rain.GetComponentInChildren<AudioSource>().enabled = true;
                Weather.gameObject.SetActive(true);
                Weather.Play();

                break;
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
