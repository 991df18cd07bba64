/*
 * Measures elapsed time from Time.time. StartTimer records the start and sets go. Each call to
 * _Update after that recomputes minutes, seconds and fraction, until StopTimer freezes them.
 */
using UnityEngine;

public class TimerClass
{
    private float minutes, seconds, fraction, startTime,playTime;
    bool go;

    public float getMinutes()
    {
        return this. minutes;
    }
    public float getSeconds()
    {
        return this.seconds;
    }
    public float getHoures()
    {
        return this.getMinutes() / 60;
    }
    public float getFractions()
    {
        return this.fraction;
    }
    public float getTotalInSeconds()
    {
       // Minutes includes seconds as a fraction, so it is floored; 2.25 minutes and 15 seconds
       // give 135.
       return seconds+Mathf.Floor(minutes)*60;
    }

    public void resetTimer()
    {
        startTime = Time.time;
        playTime = 0;
        minutes = 0;
        fraction = 0;
        seconds = 0;
    }

    public void addTime(float timeToAdd)
    {
        // If the start would move past the current time, it is set to now, so elapsed time becomes
        // zero rather than negative; with now 10, start 4 and add 8, start becomes 10.
        if ((Time.time-(startTime+timeToAdd))<0)
        {
            startTime = Time.time;
        }
        else         
        {
            startTime = startTime + timeToAdd;
        }
    }

    public void addMinutes(float min)
    {
        this.minutes = this.minutes + min;
    }

    public void addSeconds(float sec)
    {
        this.seconds = this.seconds + sec;
    }
    public bool isStarted()
    {
        return this.go;
    }
    public void StartTimer()
    {
        this.startTime = Time.time;
        this.go = true;
    }

    public void StopTimer()
    { 
        this.go = false;
    }

    public void _Update()
    {
        if (go)
        {
            playTime = Time.time - startTime;
            // For 135.5 seconds played, this gives minutes 2.258, seconds 15.5 and fraction 50.
            minutes = playTime / 60;
            seconds = playTime % 60;
            fraction = (playTime * 100) % 100;
        }
        
    }
}
