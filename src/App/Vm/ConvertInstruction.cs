/*
 * Converts one number on a stack machine. It pops a value, finds its runtime numeric type by
 * trying twelve type tests in turn, casts it to the target chosen by the integer operand, and
 * pushes the result. The bit with value 4 in the instruction's Flags decides whether operand kinds
 * 1 to 4 mean signed targets (bit clear) or unsigned targets (bit set). Kinds 5 to 8 are unsigned
 * either way, 9 is double, 10 is float and 11 pushes null. When it finishes normally, it reports
 * Continue and moves Pc to the next instruction, so a conversion never jumps or halts.
 */
using System;

namespace App.Vm
{
    /// <summary>
    /// Has no fields. Everything it reads comes through Execute's parameters, so its result depends
    /// only on the context's stack and the instruction given.
    /// </summary>
    public class ConvertInstruction : OpcodeHandler
    {
        /// <summary>
        /// GetType() returns the runtime type, so a class derived from this one would report its
        /// own class name, not this one.
        /// </summary>
        public override string GetOpcodeName()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Needs at least one value on the stack. It removes that value and pushes at most one
        /// replacement. In most matched cases the stack depth stays the same. If nothing is pushed,
        /// the stack ends one entry shorter. The integer examples below assume C#'s default
        /// unchecked context, where narrowing casts keep only the low bits.
        /// </summary>
        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            // Kind table: 1 to 4 are the 8, 16, 32 and 64-bit targets, signed or unsigned by the
            // flag. 5 to 8 are the same widths, always unsigned. 9 is double, 10 is float, 11 is
            // null. Any other number matches no case, so nothing is pushed.
            var kind = (int)instruction.Operand.GetValue();
            // The value is popped before any type test, so it is consumed even when no branch
            // below matches and nothing goes back on the stack.
            var value = vmContext.Stack.Pop();
            // The tests run in the order Int16, Int32, Int64, UInt16, UInt32, UInt64, Double,
            // Byte, Decimal, SByte, Single, Char, and the first match wins. If a value passes none
            // of them, only the state update and the Pc increment at the end run.
            if (value.IsInt16())
            {
                // The cast unboxes the stored value as a short. It depends on IsInt16 agreeing
                // with the actual type returned by GetValue.
                var shortValue = (short)value.GetValue();
                // The bit with value 4 set turns kinds 1 to 4 into unsigned targets. The same test
                // is repeated in every type branch below.
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // Wraps negative values: (byte)(short)-1 gives 255 and
                            // (byte)(short)300 gives 44, since only the low 8 bits remain.
                            vmContext.Stack.Push((byte)shortValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)shortValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)shortValue);
                            break;
                        case 4:
                            // A short is sign-extended before it becomes unsigned, so
                            // (ulong)(short)-2 gives 18446744073709551614, not 65534.
                            vmContext.Stack.Push((ulong)shortValue);
                            break;
                        case 5:
                            // With the bit set, kinds 5 to 8 produce the same casts as kinds 1 to
                            // 4, because both ranges now name unsigned targets.
                            vmContext.Stack.Push((byte)shortValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)shortValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)shortValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)shortValue);
                            break;
                        case 9:
                            // Every short fits exactly in both double and float, so kinds 9 and 10
                            // never lose precision in this branch.
                            vmContext.Stack.Push((double)shortValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)shortValue);
                            break;
                        case 11:
                            // Kind 11 ignores the popped value and pushes null in its place, so
                            // the stack depth still stays the same.
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    // Bit clear: kinds 1 to 4 become signed targets, while kinds 5 to 8 below stay
                    // unsigned.
                    switch (kind)
                    {
                        case 1:
                            // Narrowing keeps the low byte and reads it as signed:
                            // (sbyte)(short)200 gives -56, and (sbyte)(short)300 gives 44.
                            vmContext.Stack.Push((sbyte)shortValue);
                            break;
                        case 2:
                            // The source is already a short, so kind 2 pushes it back unchanged.
                            vmContext.Stack.Push(shortValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((int)shortValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)shortValue);
                            break;
                        case 5:
                            // Kinds 5 to 8 are unsigned whatever the flag says, so this matches
                            // the set-bit case 1: (short)-1 becomes 255.
                            vmContext.Stack.Push((byte)shortValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)shortValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)shortValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)shortValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)shortValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)shortValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsInt32())
            {
                // Int32 source. It uses the same kind table as the other branches, with int as the
                // identity target for signed kind 3.
                var intValue = (int)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // Keeps the low 8 bits: (byte)300 gives 44 and (byte)-1 gives 255.
                            vmContext.Stack.Push((byte)intValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)intValue);
                            break;
                        case 3:
                            // Reinterprets the sign bit: (uint)-1 gives 4294967295.
                            vmContext.Stack.Push((uint)intValue);
                            break;
                        case 4:
                            // Sign-extends first, so (ulong)-1 gives 18446744073709551615.
                            vmContext.Stack.Push((ulong)intValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)intValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)intValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)intValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)intValue);
                            break;
                        case 9:
                            // Every int fits exactly in a double, so kind 9 here never rounds.
                            vmContext.Stack.Push((double)intValue);
                            break;
                        case 10:
                            // A float carries 24 significant bits, so large ints round:
                            // (float)16777217 gives 16777216.
                            vmContext.Stack.Push((float)intValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((sbyte)intValue);
                            break;
                        case 2:
                            // Keeps the low 16 bits: (short)70000 gives 70000 - 65536 = 4464.
                            vmContext.Stack.Push((short)intValue);
                            break;
                        case 3:
                            // The value is already an int, so kind 3 with the bit clear pushes it
                            // unchanged.
                            vmContext.Stack.Push(intValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)intValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)intValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)intValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)intValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)intValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)intValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)intValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsInt64())
            {
                // Int64 source. Every target except long itself can lose information here.
                var longValue = (long)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((byte)longValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)longValue);
                            break;
                        case 3:
                            // Keeps the low 32 bits: (uint)4294967297 gives 1.
                            vmContext.Stack.Push((uint)longValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)longValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)longValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)longValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)longValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)longValue);
                            break;
                        case 9:
                            // A double holds 53 significant bits, so 9007199254740993 (2^53 + 1)
                            // rounds to 9007199254740992.
                            vmContext.Stack.Push((double)longValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)longValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // Keeps the low byte as signed: (sbyte)255L gives -1.
                            vmContext.Stack.Push((sbyte)longValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)longValue);
                            break;
                        case 3:
                            // Keeps the low 32 bits as signed: (int)2147483648 gives -2147483648,
                            // and (int)4294967297 gives 1.
                            vmContext.Stack.Push((int)longValue);
                            break;
                        case 4:
                            // Kind 4 with the bit clear is the identity for a long and pushes it
                            // unchanged.
                            vmContext.Stack.Push(longValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)longValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)longValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)longValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)longValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)longValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)longValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsUInt16())
            {
                // UInt16 source. The value is never negative, so widening to any unsigned or
                // signed target of 32 bits or more is exact.
                var ushortValue = (ushort)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((byte)ushortValue);
                            break;
                        case 2:
                            // With the bit set, kind 2 is ushort, the source's own type, so the
                            // value goes back unchanged.
                            vmContext.Stack.Push(ushortValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)ushortValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)ushortValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)ushortValue);
                            break;
                        case 6:
                            // Kind 6 is always ushort, so it is also the identity in this branch.
                            vmContext.Stack.Push(ushortValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)ushortValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)ushortValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)ushortValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)ushortValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // Keeps the low byte as signed: (sbyte)(ushort)200 gives -56.
                            vmContext.Stack.Push((sbyte)ushortValue);
                            break;
                        case 2:
                            // Values above 32767 wrap to negative: (short)(ushort)65535 gives -1.
                            vmContext.Stack.Push((short)ushortValue);
                            break;
                        case 3:
                            // Always exact, since every ushort fits in an int; 65535 stays 65535.
                            vmContext.Stack.Push((int)ushortValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)ushortValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)ushortValue);
                            break;
                        case 6:
                            // The same identity push as the set-bit case 2 and case 6, because
                            // kind 6 does not depend on the flag.
                            vmContext.Stack.Push(ushortValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)ushortValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)ushortValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)ushortValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)ushortValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsUInt32())
            {
                var uintValue = (uint)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((byte)uintValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)uintValue);
                            break;
                        case 3:
                            // Kinds 3 and 7 both name uint when the bit is set, so both push the
                            // value unchanged.
                            vmContext.Stack.Push(uintValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)uintValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)uintValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)uintValue);
                            break;
                        case 7:
                            vmContext.Stack.Push(uintValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)uintValue);
                            break;
                        case 9:
                            vmContext.Stack.Push(Convert.ToDouble(uintValue));
                            break;
                        case 10:
                            // Convert.ToSingle rounds to 24 significant bits: 4294967295 becomes
                            // 4294967296. The outer float cast does not change it.
                            vmContext.Stack.Push((float)Convert.ToSingle(uintValue));
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // Keeps the low byte as signed: (sbyte)(uint)255 gives -1.
                            vmContext.Stack.Push((sbyte)uintValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)uintValue);
                            break;
                        case 3:
                            // Values of 2^31 or more turn negative: (int)(uint)4000000000 gives
                            // 4000000000 - 4294967296 = -294967296.
                            vmContext.Stack.Push((int)uintValue);
                            break;
                        case 4:
                            // Always exact, since every uint fits in a long.
                            vmContext.Stack.Push((long)uintValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)uintValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)uintValue);
                            break;
                        case 7:
                            // Kind 7 is uint regardless of the flag, so this is the identity push.
                            vmContext.Stack.Push(uintValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)uintValue);
                            break;
                        case 9:
                            vmContext.Stack.Push(Convert.ToDouble(uintValue));
                            break;
                        case 10:
                            vmContext.Stack.Push((float)Convert.ToSingle(uintValue));
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsUInt64())
            {
                // UInt64 source. Every narrowing keeps the low bits, and the signed targets
                // reinterpret the top bit.
                var ulongValue = (ulong)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((byte)ulongValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)ulongValue);
                            break;
                        case 3:
                            // Keeps the low 32 bits: (uint)4294967297UL gives 1.
                            vmContext.Stack.Push((uint)ulongValue);
                            break;
                        case 4:
                            // With the bit set, kind 4 is ulong, so kinds 4 and 8 both push the
                            // value unchanged.
                            vmContext.Stack.Push(ulongValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)ulongValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)ulongValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)ulongValue);
                            break;
                        case 8:
                            vmContext.Stack.Push(ulongValue);
                            break;
                        case 9:
                            // Rounds to 53 significant bits: 18446744073709551615 becomes
                            // 18446744073709551616.
                            vmContext.Stack.Push((double)ulongValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)ulongValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // Keeps the low byte as signed: (sbyte)255UL gives -1.
                            vmContext.Stack.Push((sbyte)ulongValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)ulongValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((int)ulongValue);
                            break;
                        case 4:
                            // Values of 2^63 or more turn negative: (long)18446744073709551615UL
                            // gives -1.
                            vmContext.Stack.Push((long)ulongValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)ulongValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)ulongValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)ulongValue);
                            break;
                        case 8:
                            // Kind 8 is always ulong, so this is the identity push in the
                            // bit-clear table.
                            vmContext.Stack.Push(ulongValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)ulongValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)ulongValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsDouble())
            {
                // Double source. Casting to an integer type truncates toward zero. In an unchecked
                // context, C# leaves the result unspecified for NaN, infinity or values outside
                // the target's range.
                var doubleValue = (double)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // Truncation drops the fraction: (byte)3.9 gives 3.
                            vmContext.Stack.Push((byte)doubleValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)doubleValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)doubleValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)doubleValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)doubleValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)doubleValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)doubleValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)doubleValue);
                            break;
                        case 9:
                            // Kind 9 is the identity for a double.
                            vmContext.Stack.Push(doubleValue);
                            break;
                        case 10:
                            // Rounds to float precision. Magnitudes beyond float's range become
                            // infinity: (float)1e39 gives positive infinity.
                            vmContext.Stack.Push((float)doubleValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // In range, truncation works toward zero: (sbyte)-1.7 gives -1.
                            vmContext.Stack.Push((sbyte)doubleValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)doubleValue);
                            break;
                        case 3:
                            // Truncation toward zero, not flooring: (int)-3.9 gives -3 and
                            // (int)3.9 gives 3.
                            vmContext.Stack.Push((int)doubleValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)doubleValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)doubleValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)doubleValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)doubleValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)doubleValue);
                            break;
                        case 9:
                            // The same identity push as in the set-bit table, since kind 9 does
                            // not depend on the flag.
                            vmContext.Stack.Push(doubleValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)doubleValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsByte())
            {
                // Byte source. Every value from 0 to 255 fits in all the other targets except
                // sbyte.
                var byteValue = (byte)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // With the bit set, kind 1 is byte, so kinds 1 and 5 both push the
                            // value unchanged.
                            vmContext.Stack.Push(byteValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)byteValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)byteValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)byteValue);
                            break;
                        case 5:
                            vmContext.Stack.Push(byteValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)byteValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)byteValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)byteValue);
                            break;
                        case 9:
                            // Every byte fits exactly in double and float.
                            vmContext.Stack.Push((double)byteValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)byteValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // Values above 127 turn negative: (sbyte)(byte)128 gives -128, and
                            // (sbyte)(byte)200 gives -56.
                            vmContext.Stack.Push((sbyte)byteValue);
                            break;
                        case 2:
                            // Always exact, for example 200 stays 200, since a short covers the
                            // whole byte range.
                            vmContext.Stack.Push((short)byteValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((int)byteValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)byteValue);
                            break;
                        case 5:
                            // Kind 5 is always byte, so this pushes the value unchanged.
                            vmContext.Stack.Push(byteValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)byteValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)byteValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)byteValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)byteValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)byteValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsDecimal())
            {
                // Decimal source. It works unlike the other branches: decimal to integer casts
                // round toward zero and then throw OverflowException if the result is out of
                // range, even in an unchecked context. A throw skips the Pc increment at the end.
                var decimalValue = (decimal)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // (byte)255.9m gives 255, but (byte)256m or (byte)-1m throws instead
                            // of wrapping.
                            vmContext.Stack.Push((byte)decimalValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)decimalValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)decimalValue);
                            break;
                        case 4:
                            // A negative decimal whose integer part is not zero throws here.
                            // (ulong)-0.5m gives 0, because truncation happens before the range
                            // check.
                            vmContext.Stack.Push((ulong)decimalValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)decimalValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)decimalValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)decimalValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)decimalValue);
                            break;
                        case 9:
                            // Decimal to double rounds to the nearest double and does not throw,
                            // because every decimal lies inside double's range.
                            vmContext.Stack.Push((double)decimalValue);
                            break;
                        case 10:
                            // Decimal to float rounds to float precision and does not throw,
                            // because decimal's range is smaller than float's.
                            vmContext.Stack.Push((float)decimalValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // (sbyte)-128.9m gives -128 after truncation, while (sbyte)-129m
                            // throws OverflowException.
                            vmContext.Stack.Push((sbyte)decimalValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)decimalValue);
                            break;
                        case 3:
                            // (int)2.7m gives 2. Decimals of 2^31 or more throw rather than wrap
                            // as the integer branches do.
                            vmContext.Stack.Push((int)decimalValue);
                            break;
                        case 4:
                            // Truncates toward zero. A decimal outside long's range throws,
                            // because decimal can hold larger integers than long.
                            vmContext.Stack.Push((long)decimalValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)decimalValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)decimalValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)decimalValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)decimalValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)decimalValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)decimalValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsSByte())
            {
                // SByte source. The unsigned targets receive the sign-extended bit pattern, so
                // negative inputs become large unsigned numbers.
                var sbyteValue = (sbyte)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // (byte)(sbyte)-1 gives 255, and non-negative values pass through
                            // unchanged.
                            vmContext.Stack.Push((byte)sbyteValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)sbyteValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)sbyteValue);
                            break;
                        case 4:
                            // Sign extension spreads to all 64 bits: (ulong)(sbyte)-1 gives
                            // 18446744073709551615.
                            vmContext.Stack.Push((ulong)sbyteValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)sbyteValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)sbyteValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)sbyteValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)sbyteValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)sbyteValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)sbyteValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            // With the bit clear, kind 1 is sbyte, so the value goes back
                            // unchanged.
                            vmContext.Stack.Push(sbyteValue);
                            break;
                        case 2:
                            // Widening to a signed type is always exact: (short)(sbyte)-128 stays
                            // -128.
                            vmContext.Stack.Push((short)sbyteValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((int)sbyteValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)sbyteValue);
                            break;
                        case 5:
                            // Kind 5 is always unsigned, so here too -1 becomes 255.
                            vmContext.Stack.Push((byte)sbyteValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)sbyteValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)sbyteValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)sbyteValue);
                            break;
                        case 9:
                            // Every sbyte fits exactly in double and float.
                            vmContext.Stack.Push((double)sbyteValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)sbyteValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsSingle())
            {
                // Single source. The integer cast rules match the double branch: truncate toward
                // zero, with an unspecified result for NaN, infinity or out-of-range values in an
                // unchecked context.
                var floatValue = (float)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            // Truncation drops the fraction: (byte)200.7f gives 200.
                            vmContext.Stack.Push((byte)floatValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((ushort)floatValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)floatValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)floatValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)floatValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)floatValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)floatValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)floatValue);
                            break;
                        case 9:
                            // Widening float to double is exact but exposes the float's binary
                            // value: 0.1f becomes 0.100000001490116119384765625.
                            vmContext.Stack.Push(Convert.ToDouble(floatValue));
                            break;
                        case 10:
                            // Convert.ToSingle of a float returns it unchanged, so kind 10 pushes
                            // the input value.
                            vmContext.Stack.Push((float)Convert.ToSingle(floatValue));
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((sbyte)floatValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)floatValue);
                            break;
                        case 3:
                            // Truncation toward zero: (int)2.5f gives 2 and (int)-2.5f gives -2.
                            vmContext.Stack.Push((int)floatValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)floatValue);
                            // Floats carry only 24 significant bits, so large values are already
                            // rounded before the cast: 16777217 stored as a float converts to
                            // 16777216.
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)floatValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)floatValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)floatValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)floatValue);
                            break;
                        case 9:
                            vmContext.Stack.Push(Convert.ToDouble(floatValue));
                            break;
                        case 10:
                            vmContext.Stack.Push((float)Convert.ToSingle(floatValue));
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            else if (value.IsChar())
            {
                // Char source. The UTF-16 code unit is used as an unsigned 16-bit number from 0 to
                // 65535, and each kind converts that number.
                var charValue = (char)value.GetValue();
                if ((instruction.Flags & 4u) != 0u)
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((byte)charValue);
                            break;
                        case 2:
                            // Always exact, since char and ushort cover the same range; 'A' gives
                            // 65.
                            vmContext.Stack.Push((ushort)charValue);
                            break;
                        case 3:
                            vmContext.Stack.Push((uint)charValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((ulong)charValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)charValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)charValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)charValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)charValue);
                            break;
                        case 9:
                            vmContext.Stack.Push((double)charValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)charValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
                else
                {
                    switch (kind)
                    {
                        case 1:
                            vmContext.Stack.Push((sbyte)charValue);
                            break;
                        case 2:
                            vmContext.Stack.Push((short)charValue);
                            break;
                        case 3:
                            // Always exact: (int)'A' gives 65.
                            vmContext.Stack.Push((int)charValue);
                            break;
                        case 4:
                            vmContext.Stack.Push((long)charValue);
                            break;
                        case 5:
                            vmContext.Stack.Push((byte)charValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((ushort)charValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((uint)charValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((ulong)charValue);
                            break;
                        case 9:
                            // Every code unit fits exactly in double and float.
                            vmContext.Stack.Push((double)charValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((float)charValue);
                            break;
                        case 11:
                            vmContext.Stack.Push(null);
                            break;
                    }
                }
            }
            // Continue is reported whether or not a value was pushed. An unknown kind or an
            // unmatched type does not stop execution.
            state = ExecutionState.Continue;
            // Moves to the next instruction by one slot, not through a label, because a conversion
            // never changes control flow.
            vmContext.Pc++;
        }
    }
}
