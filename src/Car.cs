/*
 * Holds a car's game state: health and shield, boost, the selected weapon with per-weapon levels
 * and ammo, funds, dna and score counters. Most members are plain getters and setters. The boost,
 * damage and health methods derive values from these fields.
 */
using UnityEngine;

public class Car : MonoBehaviour {
    /// <summary>
    /// Starts at -1 with no weapon selected. The toggles cycle it through 0, 1 and 2.
    /// </summary>
    protected int currentWeapon = -1;
    public int health = 100;

    public int aptaFunds = 0;
    public int dna = 0;

    private int shieldLevel = 0;
    protected float speedLevel = 0.5f;
    /// <summary>
    /// Boost is stored as an amount already spent. getCurrentBoost and setCurrentBoost convert it
    /// to and from a percentage of boostTime.
    /// </summary>
    protected float currentBoost = 0.0f;
    protected float boostTime;
    protected float boostLevel;
    protected float tempBoostTime = 0.0f;

    protected int machineGunLevel = 0; //1
    protected int missileGunLevel = 0; //2
    protected int teslaGunLevel = 0; //3

    protected int machineG_Amo = 0;
    protected int missileG_Amo = 0;
    protected int teslaG_Amo = 0;

    // self-repair varaibles
    private float autoRepairRate = 0; // 0 is off 
    public float repairTime = 1.0f; // in seconds
    protected float lastRepairTime = 0;

    protected bool reachedEndLevel = false;
	protected bool levelDone = false;

    protected int treePoints = 0;
    protected int stuntPoints = 0;

    // scoring variables
    public float minTiltTimeToAdd = 1.0f;
    public int tiltBonus = 10;

    public int getTreePoints() { return treePoints; }
    public int getStuntPoints() { return stuntPoints; }
    public void addStuntPoints(int n) { stuntPoints += n; }

    public float getRepairRate() { return autoRepairRate; }
    public bool getLevelEndedReached() { return reachedEndLevel; }
	public bool isLevelDone(){ return levelDone;}

    public void setRepairRate(float n) { autoRepairRate = n; }

    public void addAptaFunds(int n) { aptaFunds += n; }
    public int getAptaFunds() { return aptaFunds; }

    public int getCurrentWeapon() { return currentWeapon; }
    public void setCurrentWeapon(int n) { currentWeapon = n; }

    /// <summary>
    /// Counts upward and wraps from 2 to 0. From -1 the first toggle selects 0.
    /// </summary>
    public void toggleWeaponUp() {
        currentWeapon++;
        if (currentWeapon > 2) { currentWeapon = 0; }
    }

    /// <summary>
    /// Counts downward and wraps from 0 to 2. From -1 it also lands on 2.
    /// </summary>
    public void toggleWeaponDown() {
        currentWeapon--;
        if(currentWeapon<0){
            currentWeapon = 2;
        }
    }

    public void addDNA(int n) { dna += n; }
    public int getDNA() { return dna; }
    public void resetDNA() { dna = 0; }

    public void SetShieldLevel(int n) { shieldLevel = n; }
    public void SetSpeedLevel(float n) { speedLevel = n; }

    /// <summary>
    /// At level 4, boostLevel = 16 + 10 / 10 = 17 and boostTime = 4 * 0.6 * 0.85 = 2.04.
    /// </summary>
    public void SetBoostLevel(int l) { //0-8 boost v-time
        boostLevel = 16 + (10/(12 - l*0.5f));
        boostTime = l*0.6f * 0.85f;
    }
    public void addBoost(int n) {
        // Adds n percent of boostTime by lowering the amount spent. With boostTime 2.04 and n 10,
        // currentBoost drops by 0.204. If the remaining percentage already exceeds 100, nothing is
        // added.
        if(100 - ((currentBoost + tempBoostTime) *100/boostTime)  >100) n = 0;
        else
        currentBoost -= (n*boostTime * 0.01f);        
    }
    public void setCurrentBoost(float n) {
        // n is the percentage remaining. n 100 stores 0 spent, and n 0 stores all of boostTime.
        currentBoost = (100 - n) * boostTime * 0.01f;    
    }
    /// <summary>
    /// The remaining percentage is 100 minus the spent plus temporary amount over boostTime. For
    /// example, 0.51 of 2.04 gives 75.
    /// </summary>
    public float getCurrentBoost() { return 100-((currentBoost + tempBoostTime) * 100/boostTime); }

    public void SetMissileLevel(int n) { missileGunLevel = n; }
    public void SetMachineGunLevel(int n) { machineGunLevel = n; }
    public void SetTeslaGunLevel(int n) { teslaGunLevel = n; }


    public int getMachineGunLevel() { return machineGunLevel; }
    public int getTeslaGunLevel() { return teslaGunLevel; }
    public int getMissileGunLevel() { return missileGunLevel; }

    public void setMachineGunAmo(int n) { machineG_Amo = n; }
    public void addMachineGunAmo(int n) { machineG_Amo += n; }
    public void removeMachineGunAmo(int n) { machineG_Amo -= n; }
    public int getMachineGunAmo() { return machineG_Amo;}

    public void setMissileGunAmo(int n) { missileG_Amo = n; }
    public void addMissileGunAmo(int n) { missileG_Amo += n; }
    public void removeMissileGunAmo(int n) { missileG_Amo -= n; }
    public int getMissileGunAmo() { return missileG_Amo; }

    public void setTeslaGunAmo(int n) { teslaG_Amo = n; }
    public void addTeslaGunAmo(int n) { teslaG_Amo += n; }
    public void removeTeslaGunAmo(int n) { teslaG_Amo -= n; }
    public int getTeslaGunAmo() { return teslaG_Amo; }


    public void damageCar(int n) {
        // Damage is divided by 1 plus 0.1 per shield level, then rounded. 25 damage at shield 5
        // gives 25 / 1.5 ≈ 16.67, which becomes 17; health then stops at 0.
        n = Mathf.RoundToInt(n / (1 + (shieldLevel * 0.1f)));
        health -= n;
        if (health < 0) {
            health = 0;
        }
    }

    public void setHealth(int n) { health = n; }
    public int getHealth() { return health; }
    /// <summary>
    /// Has no effect on a dead car and caps health at 100. For example, 90 plus 20 gives 100.
    /// </summary>
    public void addHealth(int n) {
        if (isDead()) { return; }
        if (health + n < 100) {
            health += n;
        } else {
            health = 100;
        }
    }

    public bool isDead() {
        if (health <= 0) { return true; }
        return false;
    }

}
