/*
 * Spawns settler prefabs as children of this object and lists in PeopleOnMars only the active ones
 * within m_maxRadiusForSpeechBubble of m_centerNode. An endless coroutine asks a random listed
 * settler to show a speech bubble every 5 to 15 seconds. m_speechBubbleActive keeps this to one
 * bubble at a time: this class sets it, and the settler clears it through SetSpeechBubbleActive.
 * Settlers call IsWithinSpeechArea every 0.2 seconds, so anyone who leaves the radius drops off
 * the list.
 */
using System.Collections;
using System.Collections.Generic; //Included so i can pass list to other game objects
using UnityEngine;

public class Mars : SingletonBehaviour<Mars> {
    public List<PeopleOnMars> PeopleOnMars = new List<PeopleOnMars>();

    public Transform LandNode;
    public Transform CameraNode;
    public float m_maxRadiusForSpeechBubble;
    public Transform m_centerNode;

    public BoxCollider m_peopleArea;
    public GameObject m_personPrefab;
    bool m_speechBubbleActive;

    public bool LandedOnEarth { get; set; }

    void Start (){
        Rank currRank = Ranks.GetCurrentRank();
        if(currRank.Index == 0)
        {
            //just use the SPACE!people for the 0 rank
            int people = ResourceManager.CurrentPeopleInMars;
            // Rank 0 spawns at most five settlers, and a negative count spawns none.
            people = Mathf.Clamp(people, 0, 5);
            for(int i = 0; i < people; ++i) {
                InstantiatePerson();
            }
        }
        else
        {
            //instatiate amount of SPACE!people minus Earth!people
            //since we want to count for only current settlers on Mars
            for (int i = Ranks.GetCurrentRank().PeopleOnMars - 1; i > 0; --i){
                InstantiatePerson();
            }
        }

        // The spawn loops read this box's bounds, so it is hidden only after them; LandPeople
        // spawns at LandNode and does not use the box.
        m_peopleArea.gameObject.SetActive(false);
        StartCoroutine(SpeechBubbleRoutine());
    }

    void OnDrawGizmos() {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(m_centerNode.position, m_maxRadiusForSpeechBubble);
    }

    IEnumerator SpeechBubbleRoutine() {
        while(true) {
            if(PeopleOnMars.Count <= 0 || GameManager.Instance.EndReason != GameManager.EndSituation.LandedOnPlanet) {
                yield return new WaitForSeconds(0.1f);
                continue;
            }

            float delay = Random.Range(5f, 15f);
            yield return new WaitForSeconds(delay);

            //check again for mid coroutine stuff
            if(m_speechBubbleActive || LandedOnEarth)
                continue;

            // The int overload of Random.Range excludes its upper bound, giving 0 to Count - 1.
            int person = Random.Range(0, PeopleOnMars.Count);
            // The settler's bubble sequence clears this once its animation stops, which allows the
            // next pick.
            SetSpeechBubbleActive(true);
            PeopleOnMars[person].MakeSpeechBubble();
        }
    }

    public void SetSpeechBubbleActive(bool active) {
        m_speechBubbleActive = active;
    }

    public void Place() {
        int currentScore = GameManager.Instance.Score;
        bool marsIsEnabled = GameManager.IsPlanetEnabled(Planet.Type.Mars);
        Vector3 pos = Vector3.zero;

        if(GameManager.Instance.IsMarsReachedMinus() && marsIsEnabled) {
            // Score 1000 gives (90, 460, 0); score 20000 gives 1800 and 9200, clamped to (1190,
            // 4985, 0); z stays 0.
            pos.x = currentScore * 0.09f;
            pos.y = currentScore * 0.46f;

            pos.x = Mathf.Clamp(pos.x, 0f, 1190f);
            pos.y = Mathf.Clamp(pos.y, 0f, 4985f);

            transform.position = pos;
        }
    }

    public void LandPeople(int amount) {
        for(int i = 0; i < amount; ++i) {
            InstantiatePerson(LandNode.position, true);
        }
    }

    void InstantiatePerson() {
        Vector3 min = m_peopleArea.bounds.min;
        Vector3 max = m_peopleArea.bounds.max;
        Vector3 pos = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
        InstantiatePerson(pos, false);
    }

    void InstantiatePerson(Vector3 pos, bool justLanded) {

        GameObject go = GameObject.Instantiate(m_personPrefab, pos, Quaternion.identity);
        // Parenting makes settlers follow the planet when Place moves it.
        go.transform.parent = transform;
        PeopleOnMars person = go.GetComponent<PeopleOnMars>();
        person.SetOnSurface(justLanded);
        // Only active settlers that spawn inside the speech radius can ever be chosen to speak.
        if(go.activeSelf && (go.transform.position - m_centerNode.position).magnitude <= m_maxRadiusForSpeechBubble) {
            PeopleOnMars.Add(person);
        }
    }

    public void IsWithinSpeechArea(PeopleOnMars p) {
        if(!PeopleOnMars.Contains(p))
            return;

        // Only settlers that wander out are removed, and nothing adds them back.
        if((p.transform.position - m_centerNode.position).magnitude <= m_maxRadiusForSpeechBubble)
            return;

        PeopleOnMars.Remove(p);
    }
}
