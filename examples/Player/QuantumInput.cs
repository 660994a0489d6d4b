// Reads a player's Quantum Input from a frame, as the simulation does (Frame.GetPlayerInput), for the Player's log and
// the tests, which are built without unsafe code: the pointer that the frame returns is read through a dynamic method.
using System;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Quantum;

namespace Player
{
    public static class QuantumInput
    {
        private static readonly Func<Frame, PlayerRef, IntPtr> inputPointer = Create();

        public static Input Of(Frame frame, int player) => Marshal.PtrToStructure<Input>(inputPointer(frame, player));

        private static Func<Frame, PlayerRef, IntPtr> Create()
        {
            DynamicMethod method = new DynamicMethod("GetPlayerInput", typeof(IntPtr), new[] { typeof(Frame), typeof(PlayerRef) }, typeof(Frame).Module);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(Frame).GetMethod(nameof(Frame.GetPlayerInput)));
            il.Emit(OpCodes.Ret);
            return (Func<Frame, PlayerRef, IntPtr>)method.CreateDelegate(typeof(Func<Frame, PlayerRef, IntPtr>));
        }
    }
}
