/*
 * Draws animated segments along straight paths. ShowLines destroys the segments from any previous
 * call, then for each path places copies of the line prefab every step units from start toward end
 * and records them per path. Update moves every segment toward the path end at the product speed
 * of the line named on the root object. A segment that passes the end is hidden, and once it has
 * gone past by the leftover distance it reappears at the start, so the segments loop.
 */
using System.Collections.Generic;
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Objects
{

    /// <summary>
    /// Describes one straight path; dis is filled in by _ShowLine with how far the last step went
    /// past the path length.
    /// </summary>
    public class MovingLinePathInfo
    {
        public bool isHorizontal;
        public Vector2 startPos;
        public Vector2 endPos;
        public float dis;
    }
    /// <summary>
    /// 线路动态效果
    /// </summary>
    public class MovingLinesObject: MonoBehaviour
    {

        public static MovingLinePathInfo CreateLinePathInfo(Vector2 startPos, Vector2 endPos, bool isHorizontal = true)
        {
            return new MovingLinePathInfo
            {
                startPos = startPos,
                endPos = endPos,
                isHorizontal = isHorizontal
            };
        }

        // 分开展示不同的路径
        private List<Transform> linePathObjs;
        /// <summary>
        /// Keys are the info object instances themselves, so passing the same info twice in one
        /// ShowLines call makes Add throw.
        /// </summary>
        Dictionary<MovingLinePathInfo, List<Transform>> moveLinesDic = new Dictionary<MovingLinePathInfo, List<Transform>>();
        /// <summary>
        /// This is the spacing between segments in world units, and it also decides how far past
        /// the end a segment travels before it wraps.
        /// </summary>
        public float step = 0.5f;   // 暂时写死 50uu换算为0.5m
        private float dis;
        public GameObject line; // 光效路径
        private float moveSpeed;    // 移动速度

        public void ShowLines(List<MovingLinePathInfo> infoList)
        {
            foreach (var kv in moveLinesDic)
            {
                var list = kv.Value;
                foreach (var obj in list)
                {
                    Destroy(obj.gameObject);
                }
            }
            moveLinesDic.Clear();
            foreach (var info in infoList)
            {
                _ShowLine(info);
            }
        }

        /// <summary>
        /// 创建线路动态效果
        /// </summary>
        private void _ShowLine(MovingLinePathInfo info)
        {
            Vector2 startPos = info.startPos;
            Vector2 endPos = info.endPos;
            bool isHorizontal = info.isHorizontal;
            
            float dis = Vector2.Distance(startPos, endPos);
            List<Transform> result = new List<Transform>();
            if (!isHorizontal)  // 垂直方向（直接按y轴步进
            {
                var y = startPos.y;
                // Example: with length 1.2 and step 0.5, segments go at 0, 0.5 and 1.0 below the
                // start, and dis ends at -0.3. Update hides a segment once it is below the end and
                // moves it back to the start when it is 0.3 further down, at 1.5 below. That is
                // one step after the last segment, so the spacing holds across the wrap.
                while (dis > 0)
                {
                    var line = CreateLine(startPos.x, y, false);
                    result.Add(line);
                    y -= step;
                    dis -= step;
                }
                info.dis = Mathf.Abs(dis);
            }
            else    // 水平方向（x轴步进
            {
                var x = startPos.x;
                while (dis > 0)
                {
                    var line = CreateLine(x, startPos.y, true);
                    result.Add(line);

                    // The horizontal direction follows the x comparison, while the vertical branch
                    // above always steps downward, as its wrap check in Update assumes.
                    if (startPos.x > endPos.x)  // 起点在右边，终点在左边
                    {
                        x -= step; // 向左步进
                    }
                    else // 起点左边，步进方向向右
                    {
                        x += step;
                    }

                    dis -= step;
                }
                info.dis = Mathf.Abs(dis);

            }
            
            moveLinesDic.Add(info, result);

        }

        // 创建默认方向的路径
        private Transform CreateLine(float x, float y, bool needRotate90)
        {
            var obj = GameObject.Instantiate(line, new Vector2(x, y), Quaternion.identity);
            obj.transform.parent = this.transform;
            if (needRotate90)
            {
                // Horizontal segments get a 90 degree z rotation; vertical ones keep the prefab's
                // default orientation.
                obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            }
            return obj.transform;
        }

        // 移动效果
        private void Update()
        {
            if (moveLinesDic.Count == 0)
            {
                return;
            }
            // The speed is looked up every frame from the root object, so a speed change on the
            // line shows up on the next frame; the root must carry LinePathRootObj.
            var lpr = this.transform.root.GetComponent<LinePathRootObj>();
            moveSpeed = LineSpeedManager.Instance.GetProductMoveSpeed(lpr.factoryId, lpr.lineId);
            // 移动所有线路直接达到隐藏的效果
            foreach (var kv in moveLinesDic)
            {
                MovingLinePathInfo info = kv.Key;
                var list = kv.Value;
                foreach (var obj in list)
                {
                    if (!info.isHorizontal)
                    {
                        obj.Translate(-Vector3.up * moveSpeed * Time.deltaTime);
                        // 暂时只考虑从上往下的情况
                        if (obj.position.y < info.endPos.y)   // 已经运行到结尾了，需要重新复用
                        {
                            // Hidden segments keep moving, because this loop translates them
                            // directly, until they reach the wrap point.
                            obj.gameObject.SetActive(false);
                            if (obj.position.y < info.endPos.y - info.dis) // 剩余长度已经不够格子了，所以重新创建一遍路线
                            {
                                // 剩余路线走完后，重新复用当前对象，重置位置到开始位置
                                obj.gameObject.SetActive(true);
                                obj.position = info.startPos;
                            }

                        } 
                    }
                    else if (info.startPos.x > info.endPos.x)  // 终点在左边，运动方向向左
                    {
                        obj.Translate(Vector3.left * moveSpeed * Time.deltaTime, Space.World);
                        if (obj.position.x < info.endPos.x)   // 已经运行到结尾了，需要重新复用
                        {
                            obj.gameObject.SetActive(false);
                            if (obj.position.x < info.endPos.x - info.dis) // 剩余长度已经不够格子了，所以重新创建一遍路线
                            {
                                // 剩余路线走完后，重新复用当前对象，重置位置到开始位置
                                obj.gameObject.SetActive(true);
                                obj.position = info.startPos;
                            }

                        } 
                    }
                    else    // 水平方向终点在右边，运动方向朝右
                    {
                        obj.Translate(Vector3.right * moveSpeed * Time.deltaTime, Space.World);
                        if (obj.position.x > info.endPos.x)   // 已经运行到结尾了，需要重新复用
                        {
                            obj.gameObject.SetActive(false);
                            if (obj.position.x > info.endPos.x + info.dis) // 剩余长度已经不够格子了，所以重新创建一遍路线
                            {
                                // 剩余路线走完后，重新复用当前对象，重置位置到开始位置
                                obj.gameObject.SetActive(true);
                                obj.position = info.startPos;
                            }
                        }
                    }
                }
            }
        }

        List<MovingLinePathInfo> ll = new List<MovingLinePathInfo>();
    }
}
