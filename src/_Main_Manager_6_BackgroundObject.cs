/*
 * Spawns decorative objects that match the current stage skin and keeps them going. Each frame,
 * Update checks whether SkinIndex_Stage has changed; on a change it resets the penguin mask and
 * water and destroys every existing background object. It then spawns the stage's objects, and on
 * the penguin stage it switches a water effect by comparing bounds. The BackgroundObject field
 * gates spawning: while it points at a live object nothing new is made, and once that object is
 * destroyed the stage's objects are spawned again. The bird stage never sets that field, so birds
 * are spawned on a timer instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class _Main_Manager_6_BackgroundObject : _Singleton<_Main_Manager_6_BackgroundObject> {

    public GameObject Prefab_0_Dock;
    public GameObject[] Prefab_1_Fish;
    public GameObject Prefab_2_Bird;

    /// <summary>
    /// Seconds collected toward the next flock of birds. Only the stage 2 branch uses it.
    /// </summary>
    float SpawnBird_timer;
    public float SpawnBird_TimeInterval;
    public int SpawnBird_Number;
    [Space(10)]
    public GameObject Prefab_3_Penguin;

    [Space(10)]
    public GameObject Prefab_4_Light;


    [Space(10)]
    public GameObject Prefab_5_Meteor;

    //게임 시작시 생성되는 점 찾기
    public GameObject Hierarchy_SpawnPosition_Bird;

    public GameObject Hierarchy_SpawnPosition_Fish0;
    public GameObject Hierarchy_SpawnPosition_Fish1;

    public GameObject Hierarchy_Dock_Point0;
    public GameObject Hierarchy_Dock_Point1;

    public GameObject Hierarchy_Penguin_Point_Sliding;
    public GameObject Hierarchy_Penguin_Point_Diving;
    public GameObject Hierarchy_Penguin_Mask;
    public GameObject Hierarchy_Penguin_Water;

    /// <summary>
    /// Each light spawn point, and each meteor start point below, gets one instance parented to it.
    /// </summary>
    public GameObject[] Hierarchy_SpawnPositions_Light;

    public GameObject[] Hierarchy_Meteor_Start;

    public Renderer Hierarchy_Penguin_Mask_Renderer;

    /// <summary>
    /// -1 matches no stage, so the first Update always runs the change handling and the first
    /// spawn.
    /// </summary>
    private int stageIndex = -1;

    //Background인스턴스 저장
    GameObject BackgroundObject;

    /// <summary>
    /// Sprite renderer of the penguin's first child. It is set when the penguin spawns and compared
    /// against the mask bounds.
    /// </summary>
    public Renderer renderer_Penguin;

#region START
	void Start() {
        //물/마스크 초기화
        Hierarchy_Penguin_Mask.SetActive(false);
        Hierarchy_Penguin_Water.SetActive(false);

        // Cached once here; _4_Penguin_Check_Effect reads it every frame on the penguin stage.
        Hierarchy_Penguin_Mask_Renderer = Hierarchy_Penguin_Mask.GetComponent<Renderer>();
	}
#endregion

#region UPDATE
	void Update() {
        // Order matters: a stage change has to clear the old objects before _3_ControlObject
        // decides whether to spawn.
        _1_Check_StageIndex();

        _3_ControlObject();

        _4_Penguin_Check_Effect();
    }
#endregion

#region _1_Check_StageIndex      : 배경화면 변경되었는지 체크
    void _1_Check_StageIndex()
    {
        // Nothing to do while the stage skin is unchanged.
        if (stageIndex == _Data._Instance.SkinIndex_Stage)
            return;

        //맵의 펭귄용 마스크 끄기
        Hierarchy_Penguin_Mask.SetActive(false);
        Hierarchy_Penguin_Water.SetActive(false);

        stageIndex = _Data._Instance.SkinIndex_Stage;

        //새로운 맵의 펭귄용 마스크 켜기
        if (stageIndex == 3)
            Hierarchy_Penguin_Mask.SetActive(true);
        
        // Destroy takes effect at the end of the frame. A BackgroundObject from the old stage
        // therefore still counts as present this frame, and the new stage's objects appear on a
        // later frame.
        _2_Clear_Stage();
    }
#endregion

#region _2_Clear_Stage           : 화면에 남아있는 오브젝트 파괴
    public void _2_Clear_Stage()
    {
        //함수 파라미터로 타입을 넘김
        _Main_BackgroundObject[] Scripts = FindObjectsOfType(typeof(_Main_BackgroundObject)) as _Main_BackgroundObject[];

        //모든 오브젝트 파괴해주기
        int count = Scripts.Length;
        for (int i = 0; i < count; i++)
        {
            Destroy(Scripts[i].gameObject);
        }
    }
#endregion

#region _3_ControlObject         : 배경화면마다 배경 오브젝트 생성
    void _3_ControlObject()
    {
        // Fish, dock, penguin, lights and meteors each spawn once and are made again only after
        // the tracked object is destroyed.
        if (BackgroundObject != null)
            return;
        
        //인덱스: 3 연 : 새
        if (stageIndex == 2)
        {
            SpawnBird_timer += Time.deltaTime;
            if (SpawnBird_timer < SpawnBird_TimeInterval)
                return;
            
            //타이머 초기화
            SpawnBird_timer -= SpawnBird_TimeInterval;
            
            // Each flock is five birds.
            for (int i = 0; i < 5; i++)
            {
                //새 1마리 생성
                GameObject instance = Instantiate(Prefab_2_Bird);
                float width = 2.0f;
                // Each bird is placed at a random offset of up to 2 units on x and on y around the
                // spawn point.
                instance.transform.position = 
                    Hierarchy_SpawnPosition_Bird.transform.position 
                    + (new Vector3(Random.Range(-width, width) ,  Random.Range(-width, width) ));
            }
        }
        //인덱스: 2 도크 : 물고기
        else if (stageIndex == 1)
        {
            //물고기 2마리 생성
            BackgroundObject = Instantiate(Prefab_1_Fish[0], Hierarchy_SpawnPosition_Fish0.transform.position, Quaternion.identity);
            // Only the first fish is tracked, so a new pair spawns once that one is destroyed,
            // whatever state the second fish is in.
            Instantiate(Prefab_1_Fish[1], Hierarchy_SpawnPosition_Fish1.transform.position, Quaternion.identity);
        }
        //인덱스: 1 항구 : 도크
        else if (stageIndex == 0)
        {
            BackgroundObject = Instantiate(Prefab_0_Dock);
            BackgroundObject.transform.position = Hierarchy_Dock_Point0.transform.position;
            // The dock starts at point 0 and is given both points.
            BackgroundObject.GetComponent<_Main_bgObj_2_Dock>()._0_TwoPointSet(
                Hierarchy_Dock_Point0.transform.position, 
                Hierarchy_Dock_Point1.transform.position);
        }
        //인덱스: 4 스노우맨 : 펭귄
        else if (stageIndex == 3)
        {
            BackgroundObject = Instantiate(Prefab_3_Penguin);
            BackgroundObject.transform.position = Hierarchy_Penguin_Point_Sliding.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_3_Penguin>().Posi_Sliding = Hierarchy_Penguin_Point_Sliding.transform.position;
            BackgroundObject.GetComponent<_Main_bgObj_3_Penguin>().Posi_Diving = Hierarchy_Penguin_Point_Diving.transform.position;
            // Kept for the water check, so the penguin prefab's child 0 has to carry a
            // SpriteRenderer.
            renderer_Penguin = BackgroundObject.transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
        //인덱스: 5 팩토리 : 불빛
        else if (stageIndex == 4)
        {
            for (int i = 0, arrayLength = Hierarchy_SpawnPositions_Light.Length; i < arrayLength; i++)
            {
                //불 생성
                GameObject instance = Instantiate(Prefab_4_Light);

                //첫번째 생성물의 인스턴스 활용
                if(i == 0)
                    BackgroundObject = instance;

                //생성된 불을 위치에 저장
                instance.transform.SetParent(Hierarchy_SpawnPositions_Light[i].transform);

                //위치값 초기화
                instance.transform.localPosition = Vector3.zero;
            }
        }
        //인덱스: 6 우주 : 운석
        else if (stageIndex == 5)
        {
            for (int i = 0; i < Hierarchy_Meteor_Start.Length; i++)
            {
                //운석 생성
                GameObject instance = Instantiate(Prefab_5_Meteor);

                //첫번째 생성물의 인스턴스 활용
                if(i == 0)
                    BackgroundObject = instance;

                //생성된 운석을 위치에 저장
                instance.transform.SetParent(Hierarchy_Meteor_Start[i].transform);

                //위치값 초기화
                instance.transform.localPosition = Vector3.zero;
            }
        }
    }

    void _4_Penguin_Check_Effect()
    {
        //펭귄맵이 아니면 종료
        if (stageIndex != 3)
            return;
        
        //펭귄 오브젝트가 없으면 종료
        if (BackgroundObject == null)
            return;
        
        //펭귄 그림이 없으면 종료
        if (renderer_Penguin == null)
            return;

        //펭귄 마스크 체크
        bool EnableMask = false;

        //펭귄 형상이 물 마스크와 겹쳤는지?
        if(Hierarchy_Penguin_Mask_Renderer.bounds.Intersects(renderer_Penguin.bounds)) {
            //겹쳤다, 마스크 상단이 형상 상단보다 낮으면 물 이펙트 켜기
            if (Hierarchy_Penguin_Mask_Renderer.bounds.max.y < renderer_Penguin.bounds.max.y)
            {
                // Water shows only while the penguin overlaps the mask and its top rises above the
                // mask's top. For example, a mask top at y 1.0 and a penguin top at 1.5 turn it
                // on, while a penguin lying wholly below y 1.0 leaves it off.
                EnableMask = true;
            }
            //겹쳤다, 그 외에는 물 이펙트 끄기
            else
            {
                EnableMask = false;
            }
        }
        //겹치지 않았다.
        else {
            EnableMask = false;
        }

        //물 마스크 활성화
        if (Hierarchy_Penguin_Water.activeSelf != EnableMask)
        {
            // SetActive is called only when the wanted state differs, so frames where nothing
            // changes leave the water untouched.
            Hierarchy_Penguin_Water.SetActive(EnableMask);
        }
    }
#endregion
}
