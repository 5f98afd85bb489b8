using UnityEngine;
using UnityEngine.UI;

public class InGameTimeManager : MonoBehaviour {

    public GameManager GM;
    public InventoryManager IM;
    public float CurrentCycleTime;
    public float HoursPerDay;
    public DayPhase CurrentPhase;

    public float DawnTimeOffSet; //Number of hours the current day turns over; after X time has passed the day ends.

    public int WorldTimeHour; // The current Hour increment in 24hour format.

    public int Minutes; // The current Minute increment in 60Mins format.

    private float TimePerHour; //Number of seconds that make up an In-game hour.

    public Light SunLight;
    public Light MoonLight;
    public Transform Rotation;

    public float DayCycleLength = 86400; //86400 secs is 24 hours in real time.

    public Color Dawn = new Color(247f/255f, 180f/255f, 24f/255f);
    public Color FullLight = new Color(1f, 1f, 1f);
    public Color Dusk = new Color(254f/255f, 91f/255f, 53f/255f);
    public Color FullDark = new Color(200f/255f, 200f/255f, 1f);

    private float DawnTime; //The time in the cycle when day light begins
    private float DayTime; //The time in the cycle when dawn finishes and day begins.
    private float DuskTime; //The time in the cycle when daylight begins to fade and night begins

    private float NightTime; //The time in the cycle when night begins; will also be the time of Dusk ending.
    
    private float QuarterDay;
    private float HalfQuarterDay;

    public float SunLightIntensity;
    public float MoonLightIntensity;

    public enum DayPhase { Night, Dawn, Day, Dusk};

    public Sprite[] DayTypeIcons;

    public void Initialize() {

        SunLight = GM.Sky_SunLight;
        MoonLight = GM.Sky_MoonLight;
        Rotation = GM.Sky_Pivot;

        QuarterDay = DayCycleLength * 0.25f;
        HalfQuarterDay = DayCycleLength * 0.125f;

        DawnTime = 0;
        DayTime = DawnTime + HalfQuarterDay;
        DuskTime = DayTime + (QuarterDay + HalfQuarterDay);
        NightTime = DuskTime + HalfQuarterDay;

        TimePerHour = DayCycleLength / HoursPerDay;
        SunLightIntensity = SunLight.intensity;
        MoonLightIntensity = MoonLight.intensity;

        // Check what the current Phase is and create it accordingly.
        if (CurrentPhase == DayPhase.Dawn)
        {
            ChangeDayTypeIcon(0);
        }
        else if(CurrentPhase == DayPhase.Day){
            ChangeDayTypeIcon(1);
        }
        else if (CurrentPhase == DayPhase.Dusk)
        {
            ChangeDayTypeIcon(2);
        }
        else if (CurrentPhase == DayPhase.Night)
        {
            ChangeDayTypeIcon(3);
        }
    }

    private void ChangeDayTypeIcon(int Index) {
        if (DayTypeIcons.Length == 4) {
            IM.DayTypeIcon.sprite = DayTypeIcons[Index];
        }
    }

    // Update is called once per frame
    void Update () {

        //==========================================Changes the day from; Dawn/Day/Dusk/Night
        if (CurrentCycleTime > NightTime && CurrentPhase == DayPhase.Dusk) //Indicates night time has began.
        {
            SetNight();
        }
        else if(CurrentCycleTime > DuskTime && CurrentPhase == DayPhase.Day) //Indicates dusk has began and is ending.
        {
            SetDusk();
        }
        else if (CurrentCycleTime > DayTime && CurrentPhase == DayPhase.Dawn) //Indicates the day has began.
        {
            SetDay();
        }
        else if (CurrentCycleTime > DawnTime && CurrentCycleTime < DayTime && CurrentPhase == DayPhase.Night) //Indicates dawn has began and will end when day begins.
        {
            SetDawn();
        }

        if(CurrentPhase == DayPhase.Day)
        {
            SunLight.intensity = SunLightIntensity;
        }
        else if (CurrentPhase == DayPhase.Night)
        {
            MoonLight.intensity = MoonLightIntensity;
        }

        UpdateWorldTime(); //Updates World time display.

        UpdateDayLight(); //Update the day's light color to match current time of day.

        CurrentCycleTime += Time.deltaTime;
        CurrentCycleTime = CurrentCycleTime % DayCycleLength;
    }

    public void SetDawn()
    {
        // 0 = Dawn Icon
        CurrentPhase = DayPhase.Dawn;
        ChangeDayTypeIcon(0);
    }

    public void SetDay()
    {
        SunLight.intensity = SunLightIntensity;

        // 1 = Day Icon
        CurrentPhase = DayPhase.Day;
        ChangeDayTypeIcon(1);
    }

    public void SetDusk()
    {
        // 2 = Dusk Icon
        CurrentPhase = DayPhase.Dusk;
        ChangeDayTypeIcon(2);
    }

    public void SetNight()
    {
        MoonLight.intensity = MoonLightIntensity;

        // 3 = Night Icon
        CurrentPhase = DayPhase.Night;
        ChangeDayTypeIcon(3);
    }

    private void UpdateDayLight()
    {
        if (CurrentPhase == DayPhase.Dawn)
        {
            float DawnTimeDelta = CurrentCycleTime - DawnTime;

                SunLight.intensity = SunLightIntensity * (DawnTimeDelta / HalfQuarterDay);

                SunLight.color = Color.Lerp(Dawn, FullLight, (DawnTimeDelta / HalfQuarterDay));

                MoonLight.intensity = MoonLightIntensity * ((HalfQuarterDay - DawnTimeDelta) / HalfQuarterDay);
        }
        else if (CurrentPhase == DayPhase.Dusk)
        {
            float DuskTimeDelta = CurrentCycleTime - DuskTime;

                    MoonLight.intensity = MoonLightIntensity * (DuskTimeDelta / HalfQuarterDay);

                    SunLight.intensity = SunLightIntensity * ((HalfQuarterDay - DuskTimeDelta) / HalfQuarterDay);
        }
        else if (CurrentPhase == DayPhase.Day)
        {
            if (CurrentCycleTime > DayTime + QuarterDay)
            {
                float FTimeDelta = CurrentCycleTime - DayTime - QuarterDay;

                    SunLight.color = Color.Lerp(FullLight, Dusk, (FTimeDelta / HalfQuarterDay));
            }
        }

        SunLight.transform.RotateAround(Rotation.position, Vector3.forward, (Time.deltaTime / DayCycleLength) * 360f);

        MoonLight.transform.RotateAround(Rotation.position, Vector3.forward, (Time.deltaTime / DayCycleLength) * 360f);
    }

    private void UpdateWorldTime(){

        WorldTimeHour = (int)((Mathf.Floor(CurrentCycleTime / DayCycleLength * HoursPerDay) + DawnTimeOffSet) % HoursPerDay);

        Minutes = (int)Mathf.Floor(CurrentCycleTime * (60f / TimePerHour) % 60);

        UpdateInventoryTime();
    }

    private void UpdateInventoryTime(){

        IM.TimeText.text = WorldTimeHour.ToString("00") + ":" + Minutes.ToString("00");
    }
}
