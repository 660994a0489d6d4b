// The mouse of the team's tools, which have no keys (the character viewer): the Player's option
//   --clicks A,B,…   a second after the GameManager is initialized, clicks the active objects named A, B… one at a
//                    time, Program.KeyGapFrames frames apart, alongside any keys (--frames must leave them the time);
//                    a name may hold its parents' ("Skin1/Button"); "Wait" clicks nothing; "Drag:A>B" drags A and
//                    drops it on B ("Drag:Slot0>Slot2/BottomCover" on the lower half of Slot2).
// A click raises the object's pointer-click handlers (a Button's onClick), a drag the press, begin-drag, drag (to B's
// place: a slider's value, a map icon), pointer-move, release, drop and end-drag handlers, as the event system raises
// them for the mouse. Tests click the same way.
// The clicks don't wait for Program.IsReady: the viewer puts the game in a match's loading state when it starts its
// simulation and, a tool without the match's loading screen, never ends it (nothing in the viewer reads that state), so
// in the viewer the Player's own wait before --keys and --frames runs out (a minute of game time) while the clicks run.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player.CharacterViewerTool
{
    public static class Pointer
    {
        private static readonly Queue<string> pending = new Queue<string>();
        private static int nextFrame = -1;

        public static bool Option(string name, string value)
        {
            if (name != "--clicks")
            {
                return false;
            }
            foreach (string click in value.Split(','))
            {
                pending.Enqueue(click.Trim());
            }
            EngineHost.FrameStarted += Next;
            return true;
        }

        private static void Next()
        {
            if (pending.Count == 0)
            {
                EngineHost.FrameStarted -= Next;
                return;
            }
            if (nextFrame < 0 || GameManager.Instance == null || !GameManager.Instance.Initialized)
            {
                nextFrame = Time.frameCount + Program.KeyGapFrames;
                return;
            }
            if (Time.frameCount < nextFrame)
            {
                return;
            }
            nextFrame = Time.frameCount + Program.KeyGapFrames;
            try
            {
                Act(pending.Dequeue());
            }
            catch (KeyNotFoundException e)
            {
                Debug.LogError(e.Message);
            }
        }

        /// <summary>Clicks an object by name, or drags one ("Drag:A>B"); "Wait" does nothing.</summary>
        public static void Act(string action)
        {
            System.Console.WriteLine("[Player] click " + action);
            if (action == "Wait")
            {
                return;
            }
            if (action.StartsWith("Drag:"))
            {
                string[] ends = action.Substring(5).Split('>');
                Drag(Find(ends[0]), Find(ends[1]));
                return;
            }
            ExecuteEvents.Execute(Find(action), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Drags an object onto another, as the mouse does from the first's place to the second's: the press and
        /// the drag reach the dragged object's handlers (the pointer at the target, or one of its children named in the
        /// target), the target's handlers see the pointer over it, the release ends it and the drop reaches the parents
        /// that handle it.</summary>
        public static void Drag(GameObject dragged, GameObject over)
        {
            PointerEventData pointer = new PointerEventData(EventSystem.current) { pointerDrag = dragged, position = dragged.transform.position };
            pointer.pointerCurrentRaycast = new RaycastResult { gameObject = dragged };
            ExecuteEvents.ExecuteHierarchy(dragged, pointer, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.beginDragHandler);
            pointer.dragging = true;
            pointer.delta = (Vector2)over.transform.position - pointer.position;
            pointer.position = over.transform.position;
            pointer.pointerCurrentRaycast = new RaycastResult { gameObject = over };
            ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.dragHandler);
            GameObject moved = ExecuteEvents.GetEventHandler<IPointerMoveHandler>(over);
            ExecuteEvents.Execute(moved, pointer, ExecuteEvents.pointerMoveHandler);
            ExecuteEvents.ExecuteHierarchy(dragged, pointer, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(over, pointer, ExecuteEvents.dropHandler);
            ExecuteEvents.Execute(dragged, pointer, ExecuteEvents.endDragHandler);
        }

        /// <summary>The active object whose name ends with the path given (its own name, after its parents').</summary>
        public static GameObject Find(string path)
        {
            GameObject found = EngineHost.LiveGameObjects().FirstOrDefault(g => g.activeInHierarchy && PathOf(g).EndsWith("/" + path));
            return found ?? throw new KeyNotFoundException("No active object " + path);
        }

        private static string PathOf(GameObject go)
        {
            string path = "";
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                path = "/" + t.name + path;
            }
            return path;
        }
    }
}
