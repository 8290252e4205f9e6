// Stand-in for Simple Waypoint System (SWS): splineMove walks its object along the waypoints of
// its path at its speed, with events at waypoints as the scene wires them; navMove is a walker
// that can be stopped. Only the members the scripts call.
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;
        /// <summary>One event a waypoint, run when the walker reaches it.</summary>
        public List<UnityEvent> events = new List<UnityEvent>();
        public Tweener tween;

        /// <summary>Builds the tween from the first waypoint; its duration is the path's length
        /// over the speed.</summary>
        public void StartMove()
        {
            Transform[] points = pathContainer.waypoints;
            float[] reachedAt = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
                reachedAt[i] = reachedAt[i - 1] + Vector3.Distance(points[i - 1].position, points[i].position) / speed;
            tween = new Tweener { duration = reachedAt[points.Length - 1], target = transform };
            tween.apply = t => Place(points, reachedAt, t);
            tween.onAdvance = (before, now) =>
            {
                for (int i = 1; i < points.Length; i++)
                {
                    if (before >= reachedAt[i] || now < reachedAt[i]) continue;
                    if (i < events.Count) events[i].Invoke();
                    if (!tween.playing) { tween.elapsed = reachedAt[i]; Place(points, reachedAt, reachedAt[i]); return; }
                }
            };
            DOTween.Add(tween);
            tween.apply(0);
        }

        /// <summary>Moves to the point of the path at that time, facing along it.</summary>
        private void Place(Transform[] points, float[] reachedAt, float t)
        {
            int i = 1;
            while (i < points.Length - 1 && t > reachedAt[i]) i++;
            float span = reachedAt[i] - reachedAt[i - 1];
            Vector3 from = points[i - 1].position, to = points[i].position;
            transform.position = Vector3.Lerp(from, to, span > 0 ? (t - reachedAt[i - 1]) / span : 1);
            Vector3 dir = to - from;
            Vector3 rot = transform.localEulerAngles;
            rot.y = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
            transform.localEulerAngles = rot;
        }

        /// <summary>Stops until Resume, or for that many seconds when above 0.</summary>
        public void Pause(float seconds = 0)
        {
            if (tween == null) return;
            tween.playing = false;
            if (seconds > 0) StartCoroutine(ResumeAfter(seconds));
        }

        private IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Resume();
        }

        public void Resume()
        {
            if (tween != null && tween.elapsed < tween.Duration()) tween.playing = true;
        }
    }

    /// <summary>Walks in its direction at its speed while its agent is on, until stopped.</summary>
    public class navMove : MonoBehaviour
    {
        public Vector3 direction = new Vector3(0, 0, 1);
        public float speed = 1;
        public bool stopped;

        public void Stop() { stopped = true; }

        private void Update()
        {
            UnityEngine.AI.NavMeshAgent agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
            if (stopped || agent == null || !agent.enabled) return;
            transform.position = transform.position + direction * (speed * Time.deltaTime);
        }
    }
}
