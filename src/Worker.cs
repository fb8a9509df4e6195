/*
 * Moves one carrier between a pack station's storage and a truck, taking money from the line's
 * trans station. Each frame, Update moves the worker toward its state's target. Coming within 0.5
 * units of the storage or the truck starts a one-shot animation, and the animation-complete
 * callback advances the cycle: GoToTakeProduct, taking, holdingBoxToTruck, loadingBox, then idle,
 * at which point the truck is sent off. Factory and line ids come from the BoxStation on the
 * grandparent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Runtime.Modules;
using Runtime.Tools;

using UnityEngine;
using Project.Framework;

public class Worker: MonoBehaviour
{
    private bool isWorking;
    public WorkerState workerState;
    /// <summary>
    /// Must be set with SetTargetTruck before the worker reaches holdingBoxToTruck; its trail is
    /// the drop-off point.
    /// </summary>
    public Truck targetTruckList;
    public float speed;
    /// <summary>
    /// Needs a PackStatingStorage, whose WorkerPos is the pick-up point and whose display is
    /// refreshed after each take.
    /// </summary>
    public Transform box;
    public Transform idlePos;
    public string TukSkin = "sk1";
    private SkeletonAnimationController _skeletonAnimationController;
    public int carryMoney = 0;
    
    void Start()
    {
       _skeletonAnimationController=GetComponent<SkeletonAnimationController>();
       // Completions are the only way out of the taking and loadingBox states, since Update does
       // not move the worker in either.
       _skeletonAnimationController.OnAnimationComplete = AnimationEntry_Complete;
    }
    float GetTimeSacle()
    {
        
        return 1;
    }
    void AnimationEntry_Complete(string aniName)
    {
        // take_to_run ends the take, puton hands the money to the truck, and poton_to_run sends
        // the worker back to idle.
        if (aniName == "poton_to_run")
        {
            OnFinishTurnBack();
        }else if (aniName == "take_to_run")
        {
            OnFinishTakeToRun();
            
        }
        
        else if (aniName == "puton")
        {
            OnLayDownBox();
        }
    }

    float GetWorkerMoveSpeed()
    {
        var lineId = GetLineId();
        var basicWorkerSpeed = LineTable.Instance.GetTbFloat(lineId.ToString(), "transStationSpeed");
        var transStationLv=FactoryModel.Instance.GetTransStationLv(GetFactoryId(),GetLineId());
        var transStationWorkerLvSpeed =
            TransStationLvTable.Instance.GetTbFloat(transStationLv.ToString(), "speed");
        // The line's base speed times the level table speed.
        return GlobalConfig.CalHarmalMoveSpeed(basicWorkerSpeed, transStationWorkerLvSpeed);
    }

    private void Update()
    {
        
        // Recomputed every frame, so level-ups and the skill multiplier apply at once; a computed
        // speed of 2 with TransWorkerSpeed 1.5 gives 3 units per second.
        float moveSpeed = GetWorkerMoveSpeed()*SkillManager.Instance.TransWorkerSpeed;
        
        if (_skeletonAnimationController != null)
        {
            _skeletonAnimationController.SetSkin(TukSkin);
        }

        if( transform.Find("Effect"))
        {
            // The Effect child is visible whenever the skill multiplier is not exactly 1.
            if (SkillManager.Instance.TransWorkerSpeed == 1)
            {
                transform.Find("Effect").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("Effect").gameObject.SetActive(true);
            }
        }
        
        
            if (workerState==WorkerState.GoToTakeProduct)
            {
                
                _skeletonAnimationController.Play("back_run",true);
                Vector2 targetPos=box.gameObject.GetComponent<PackStatingStorage>().WorkerPos.position;
                transform.position = Vector2.MoveTowards(transform.position,targetPos, moveSpeed * Time.deltaTime);
                if (Vector2.Distance(transform.position,targetPos)<0.5f)
                {
                    // TakeBox leaves this state at once, so it fires once per trip.
                    TakeBox();
                }
            }
            if (workerState==WorkerState.holdingBoxToTruck)
            {
                
                _skeletonAnimationController.Play("front_run",true);
                Vector2 targetPos = targetTruckList.trail.position;
                transform.position =Vector2.MoveTowards(transform.position,targetPos, moveSpeed * Time.deltaTime);
                if (Vector2.Distance(transform.position,targetPos)<0.5f)
                {
                  
                     LoadBoxToTruck();
                }
            }
            if (workerState==WorkerState.idle)
            {
                
                // The back_run set by OnFinishTurnBack keeps playing until the worker is within
                // 0.5 units of idlePos.
                transform.position = Vector2.MoveTowards(transform.position,idlePos.position, moveSpeed * Time.deltaTime);
                if (Vector2.Distance(transform.position,idlePos.position)<0.5f)
                {
                    _skeletonAnimationController.Play("back_idle",true);
                }
            }
            
            
        }
        

    void ChangeState()
    {
        BoxStation boxStationParent = transform.parent.transform.parent.GetComponent<BoxStation>();
            int factoryId = boxStationParent.FactoryId;
            int lineId = boxStationParent.LineId;
            int storedMoney = FactoryModel.Instance.GetTransStationMoney(factoryId, lineId);
            if (storedMoney> 0)
            {
                workerState = WorkerState.taking;
            } 
    }

    void LoadBoxToTruck()
    {
        workerState = WorkerState.loadingBox;
        _skeletonAnimationController.Play("puton",false);
    }
    void OnFinishTurnBack()
    {
        _skeletonAnimationController.Play("back_run",true);
        workerState = WorkerState.idle;
        // The truck is dispatched only after the put-down animation has finished.
        targetTruckList.GoTrans();
    }
    void TakeBox()
    {
        workerState = WorkerState.taking;
        _skeletonAnimationController.Play("take_to_run",false);
    }

    IEnumerator TestTakeBox()
    {
        _skeletonAnimationController.Play("take",false);
        yield return new WaitForSeconds(1f);
        _skeletonAnimationController.Play("take_to_run",true);
    }

    void OnLayDownBox()
    {
        // Hands over the amount fixed in OnFinishTakeToRun, which may be 0.
        targetTruckList.SetMoney(carryMoney);
        _skeletonAnimationController.Play("poton_to_run",true);
        UpdateTruckBoxes();
    }

    void UpdateTruckBoxes()
    {
        targetTruckList.UpdateBoxes();
    }
    
    void OnFinishTakeToRun()
    {
        var transStationLv=FactoryModel.Instance.GetTransStationLv(GetFactoryId(),GetLineId());
        // Capacity is the carryMoney column of the row for the current trans-station level.
        int capacity = TransStationLvTable.Instance.GetTbInt(transStationLv.ToString(), "carryMoney");
        var total = GetTotalPrice();
        // A take that finds nothing carries nothing.
        carryMoney = 0;
        if (total != 0)
        {
            // 350 stored with a capacity of 100 carries 100; 60 stored carries all 60.
            carryMoney = Math.Min(total, capacity);
            //扣钱
            FactoryModel.Instance.TransFromTransStation(GetFactoryId(), GetLineId(),carryMoney);
            // Read again after the transfer, so the label shows the amount the station now
            // reports.
            box.gameObject.GetComponent<PackStatingStorage>().text.text = GetTotalPrice().ToString();
            box.gameObject.GetComponent<PackStatingStorage>().UpdateBoxes();
        }
        // Even an empty take goes on to the truck, which then receives 0.
        OnTakeBoxFinished();
    }

    void OnTakeBoxFinished()
    {
        workerState = WorkerState.holdingBoxToTruck;
    }
    public bool IsIdle()
    {
        return workerState == WorkerState.idle;
    }

    public void SetTargetTruck(Truck truck)
    {
        targetTruckList = truck;
    }
    
    
    
    int GetFactoryId()
    {
        // Throws unless the grandparent has a BoxStation.
        return transform.parent.transform.parent.GetComponent<BoxStation>().FactoryId;
    }

    int GetLineId()
    {
        return transform.parent.transform.parent.GetComponent<BoxStation>().LineId;
    }

    public int GetTotalPrice()
    {
        var factoryId = GetFactoryId();
        var lineId = GetLineId();
        return FactoryModel.Instance.GetTransStationMoney(factoryId, lineId);
    }

    /// <summary>
    /// Starts a delivery cycle; IsIdle tells callers when the cycle has finished.
    /// </summary>
    public void GoToTakeProduct()
    {
        workerState = WorkerState.GoToTakeProduct;
    }
}
