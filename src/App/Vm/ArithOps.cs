/*
 * Implements opcode handlers for a stack machine, all deriving from OpcodeHandler, for
 * subtraction, type conversion, casting and conditional branches. Each Execute reads its inputs
 * from vmContext.Stack, pushes any result and sets state to Continue. The binary handlers pop the
 * right operand first and the left second. They choose a branch from the left value's runtime type
 * and bring the right value to that type with System.Convert before operating. Subtraction,
 * conversion and casting then advance Pc by one, while the comparison handlers either jump to the
 * label named by the instruction operand or fall through to the next instruction.
 */
using System;

namespace App.Vm
{
	/// <summary>
	/// Pushes left minus right, where bit 8 of the instruction flags selects checked arithmetic and
	/// bit 4 narrows signed integer results to the unsigned type of the same width, giving four
	/// parallel type ladders.
	/// </summary>
	public class SubtractOperation : OpcodeHandler
	{
		/// <summary>
		/// Reports the runtime class name, so this handler yields "SubtractOperation"; a derived
		/// class would report its own name instead.
		/// </summary>
		public override string GetOpcodeName()
		{
            return this.GetType().Name;
		}


		public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
            // The top of the stack is the subtrahend, so a program that pushes 10 and then 3 gets
            // 10 - 3 = 7, not -7.
            var operand = vmContext.Stack.Pop();
            var first = vmContext.Stack.Pop();

            // With bit 8 set, overflow and any negative value narrowed to an unsigned type throw
            // OverflowException; without it the same expressions wrap.
            if ((instruction.Flags & 8u) != 0)
            {
                // Bit 4 reinterprets the result as unsigned; in this checked path a negative
                // difference throws, e.g. Int16 5 minus 7 gives -2, which cannot become a UInt16.
                if ((instruction.Flags & 4u) != 0)
                {
                    // Only the left value's type picks the branch; Convert brings the right value
                    // to that type and throws OverflowException when it is out of range, e.g. an
                    // Int32 40000 subtracted from an Int16.
                    if (first.IsInt16()) {
                        vmContext.Stack.Push(checked((UInt16)((Int16)first.GetValue() - Convert.ToInt16(operand.GetValue()))));
                    } else if (first.IsInt32()) {
                        vmContext.Stack.Push(checked((UInt32)((Int32)first.GetValue() - Convert.ToInt32(operand.GetValue()))));
                    } else if (first.IsInt64()) {
                        vmContext.Stack.Push(checked((UInt64)((Int64)first.GetValue() - Convert.ToInt64(operand.GetValue()))));
                    } else if (first.IsUInt16()) {
                        vmContext.Stack.Push(checked((UInt16)((UInt16)first.GetValue() - Convert.ToUInt16(operand.GetValue()))));
                    } else if (first.IsUInt32()) {
                        vmContext.Stack.Push(checked((UInt32)((UInt32)first.GetValue() - Convert.ToUInt32(operand.GetValue()))));
                    } else if (first.IsUInt64()) {
                        vmContext.Stack.Push(checked((UInt64)((UInt64)first.GetValue() - Convert.ToUInt64(operand.GetValue()))));
                    } else if (first.IsDouble()) {
                        // checked has no effect on Double and Single, whose results can reach
                        // infinity instead, and Decimal subtraction throws OverflowException in
                        // any context.
                        vmContext.Stack.Push(checked((Double)((Double)first.GetValue() - Convert.ToDouble(operand.GetValue()))));
                    } else if (first.IsByte()) {
                        vmContext.Stack.Push(checked((Byte)((Byte)first.GetValue() - Convert.ToByte(operand.GetValue()))));
                    } else if (first.IsDecimal()) {
                        vmContext.Stack.Push(checked(((Decimal)first.GetValue() - Convert.ToDecimal(operand.GetValue()))));
                    } else if (first.IsSByte()) {
                        // An SByte result is narrowed to Byte here, so SByte -1 minus 0 throws
                        // rather than becoming 255.
                        vmContext.Stack.Push(checked((Byte)((SByte)first.GetValue() - Convert.ToSByte(operand.GetValue()))));
                    } else if (first.IsSingle()) {
                        vmContext.Stack.Push(checked((Single)((Single)first.GetValue() - Convert.ToSingle(operand.GetValue()))));
                    } else if (first.IsChar()) {
                        // Char minus Char is computed as int, so 'a' minus 'b' gives -1 and the
                        // checked narrowing back to Char throws.
                        vmContext.Stack.Push(checked((Char)((Char)first.GetValue() - Convert.ToChar(operand.GetValue()))));
                    } else
                        throw new InvalidOperationException("unsupport operation!");
                }
                else
                {
                    if (first.IsInt16())
                    {
                        // Int16 arithmetic happens in int and is narrowed back, so 32767 minus -1
                        // gives 32768, which throws on the checked cast.
                        Int16 a = (Int16)first.GetValue(); var b = operand;
                        vmContext.Stack.Push(checked((Int16)(a - Convert.ToInt16(b.GetValue()))));
                    }
                    else if (first.IsInt32())
                    {
                        vmContext.Stack.Push(checked((Int32)((Int32)first.GetValue() - Convert.ToInt32(operand.GetValue()))));
                    }
                    else if (first.IsInt64())
                    {
                        // Here the Int64 subtraction itself is checked, e.g. Int64.MinValue minus
                        // 1 throws.
                        vmContext.Stack.Push(checked((Int64)first.GetValue() - Convert.ToInt64(operand.GetValue())));
                    }
                    else if (first.IsUInt16())
                    {
                        vmContext.Stack.Push(checked((UInt16)((UInt16)first.GetValue() - Convert.ToUInt16(operand.GetValue()))));
                    }
                    else if (first.IsUInt32())
                    {
                        // A UInt32 minus a larger UInt32 throws in this path, e.g. 3u minus 5u.
                        vmContext.Stack.Push(checked((UInt32)first.GetValue() - Convert.ToUInt32(operand.GetValue())));
                    }
                    else if (first.IsUInt64())
                    {
                        vmContext.Stack.Push(checked((UInt64)first.GetValue() - Convert.ToUInt64(operand.GetValue())));
                    }
                    else if (first.IsDouble())
                    {
                        vmContext.Stack.Push((Double)((Double)first.GetValue() - Convert.ToDouble(operand.GetValue())));
                    }
                    else if (first.IsByte())
                    {
                        // Byte operands are promoted to int, so 3 minus 5 is -2 and the checked
                        // narrowing to Byte throws.
                        vmContext.Stack.Push(checked((Byte)((Byte)first.GetValue() - Convert.ToByte(operand.GetValue()))));
                    }
                    else if (first.IsDecimal())
                    {
                        vmContext.Stack.Push((Decimal)first.GetValue() - Convert.ToDecimal(operand.GetValue()));
                    }
                    else if (first.IsSByte())
                    {
                        vmContext.Stack.Push(checked((SByte)((SByte)first.GetValue() - Convert.ToSByte(operand.GetValue()))));
                    }
                    else if (first.IsSingle())
                    {
                        vmContext.Stack.Push((Single)((Single)first.GetValue() - Convert.ToSingle(operand.GetValue())));
                    }
                    else if (first.IsChar())
                    {
                        vmContext.Stack.Push(checked((Char)((Char)first.GetValue() - Convert.ToChar(operand.GetValue()))));
                    } else 
                        throw new InvalidOperationException("unsupport operation!");
                }
            }
            else
            {
                // Outside a checked expression these narrowings follow the default unchecked
                // context and wrap: with bit 4 set, Int16 5 minus 7 gives -2, reinterpreted as
                // UInt16 65534.
                if ((instruction.Flags & 4u) != 0)
                {
                    if (first.IsInt16()) {
                        vmContext.Stack.Push((UInt16)((Int16)first.GetValue() - Convert.ToInt16(operand.GetValue())));
                    } else if (first.IsInt32()) {
                        vmContext.Stack.Push((UInt32)((Int32)first.GetValue() - Convert.ToInt32(operand.GetValue())));
                    } else if (first.IsInt64()) {
                        vmContext.Stack.Push((UInt64)((Int64)first.GetValue() - Convert.ToInt64(operand.GetValue())));
                    } else if (first.IsUInt16()) {
                        vmContext.Stack.Push((UInt16)((UInt16)first.GetValue() - Convert.ToUInt16(operand.GetValue())));
                    } else if (first.IsUInt32()) {
                        vmContext.Stack.Push((UInt32)((UInt32)first.GetValue() - Convert.ToUInt32(operand.GetValue())));
                    } else if (first.IsUInt64()) {
                        vmContext.Stack.Push((UInt64)((UInt64)first.GetValue() - Convert.ToUInt64(operand.GetValue())));
                    } else if (first.IsDouble()) {
                        vmContext.Stack.Push((Double)((Double)first.GetValue() - Convert.ToDouble(operand.GetValue())));
                    } else if (first.IsByte()) {
                        // Byte 3 minus 5 gives -2, which wraps to 254.
                        vmContext.Stack.Push((Byte)((Byte)first.GetValue() - Convert.ToByte(operand.GetValue())));
                    } else if (first.IsDecimal()) {
                        vmContext.Stack.Push((Decimal)first.GetValue() - Convert.ToDecimal(operand.GetValue()));
                    } else if (first.IsSByte()) {
                        // SByte -1 minus 0 is pushed as Byte 255.
                        vmContext.Stack.Push((Byte)((SByte)first.GetValue() - Convert.ToSByte(operand.GetValue())));
                    } else if (first.IsSingle()) {
                        vmContext.Stack.Push((Single)((Single)first.GetValue() - Convert.ToSingle(operand.GetValue())));
                    } else if (first.IsChar()) {
                        vmContext.Stack.Push((Char)((Char)first.GetValue() - Convert.ToChar(operand.GetValue())));
                    } else 
                        throw new InvalidOperationException("unsupport operation!");
                }
                else
                {
                    // Plain subtraction that keeps the left operand's type; Int32.MaxValue minus
                    // -1 wraps to Int32.MinValue in an unchecked context.
                    if (first.IsInt16()) {
                        vmContext.Stack.Push((Int16)((Int16)first.GetValue() - Convert.ToInt16(operand.GetValue())));
                    } else if (first.IsInt32()) {
                        vmContext.Stack.Push((Int32)first.GetValue() - Convert.ToInt32(operand.GetValue()));
                    } else if (first.IsInt64()) {
                        vmContext.Stack.Push((Int64)first.GetValue() - Convert.ToInt64(operand.GetValue()));
                    } else if (first.IsUInt16()) {
                        vmContext.Stack.Push((UInt16)((UInt16)first.GetValue() - Convert.ToUInt16(operand.GetValue())));
                    } else if (first.IsUInt32()) {
                        vmContext.Stack.Push((UInt32)first.GetValue() - Convert.ToUInt32(operand.GetValue()));
                    } else if (first.IsUInt64()) {
                        vmContext.Stack.Push((UInt64)first.GetValue() - Convert.ToUInt64(operand.GetValue()));
                    } else if (first.IsDouble()) {
                        vmContext.Stack.Push((Double)((Double)first.GetValue() - Convert.ToDouble(operand.GetValue())));
                    } else if (first.IsByte()) {
                        vmContext.Stack.Push((Byte)((Byte)first.GetValue() - Convert.ToByte(operand.GetValue())));
                    } else if (first.IsDecimal()) {
                        vmContext.Stack.Push((Decimal)first.GetValue() - Convert.ToDecimal(operand.GetValue()));
                    } else if (first.IsSByte()) {
                        vmContext.Stack.Push((SByte)((SByte)first.GetValue() - Convert.ToSByte(operand.GetValue())));
                    } else if (first.IsSingle()) {
                        vmContext.Stack.Push((Single)((Single)first.GetValue() - Convert.ToSingle(operand.GetValue())));
                    } else if (first.IsChar()) {
                        vmContext.Stack.Push((Char)((Char)first.GetValue() - Convert.ToChar(operand.GetValue())));
                    } else 
                        throw new InvalidOperationException("unsupport operation!");
                }
            }

			// An unsupported left type throws before this point, after both operands have already
			// been popped and with Pc unchanged.
			state = ExecutionState.Continue;
			vmContext.Pc++;
		}
	}


	/// <summary>
	/// Pops a value and converts it to a type resolved from the instruction's token, pushing the
	/// value back unchanged when no type resolves or the conversion throws.
	/// </summary>
	public class ConvertTypeOperation : OpcodeHandler
	{
		public override string GetOpcodeName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			// The operand must hold a boxed int; unboxing any other boxed type with this cast
			// throws InvalidCastException.
			int typeToken = (int)instruction.Operand.GetValue();
			Type targetType = ResolveType(typeToken);
			StackValue wrapper = vmContext.Stack.Pop();
			object value = wrapper.GetValue();
			// A null from ResolveType skips conversion, so the popped value goes back on the stack
			// as it was.
			if (targetType != null)
			{
				try
				{
					// Enum types have Enum as their direct base; Enum.ToObject builds one from an
					// integral value such as 2, a conversion Convert.ChangeType does not perform.
					if (targetType.BaseType == typeof(Enum))
					{
						value = Enum.ToObject(targetType, value);
					}
					else
					{
						// ChangeType works through IConvertible and rounds to even when narrowing
						// floating values to integers, e.g. 2.5 becomes 2 and 3.5 becomes 4.
						value = Convert.ChangeType(value, targetType);
					}
				}
				catch (Exception)
				{
				}
			}
			// If the try block threw, value still holds the popped object and is pushed
			// unconverted.
			vmContext.Stack.Push(value);
			state = ExecutionState.Continue;
			vmContext.Pc++;
		}
	}


	public class AddOperation : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
			return this.GetType().Name;
        }

		public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			state = ExecutionState.Continue;
			vmContext.Pc++;
		}
	}


	public class UnusedOpA : OpcodeHandler
	{
		public override string GetOpcodeName()
		{
            return this.GetType().Name;
		}
	}

	public class UnusedOpB : OpcodeHandler
	{
		public override string GetOpcodeName()
		{
            return this.GetType().Name;
		}
	}

	public class UnusedOpC : OpcodeHandler
	{
		public override string GetOpcodeName()
		{
            return this.GetType().Name;
		}
	}

	public class UnusedOpD : OpcodeHandler
	{
		public override string GetOpcodeName()
		{
            return this.GetType().Name;
		}
	}

	/// <summary>
	/// Pops a value and pushes it back after resolving a type from the operand, with null handled
	/// on its own.
	/// </summary>
	public class CastOperation : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
			return this.GetType().Name;
        }

		public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
		{
			// This operand is an index passed to ResolveTypeByIndex, not the metadata token that
			// ConvertTypeOperation resolves.
			int typeIndex = (int)instruction.Operand.GetValue();
			Type type = ResolveTypeByIndex(typeIndex);
			StackValue wrapper = vmContext.Stack.Pop();
			object value = wrapper.GetValue();
			if (value == null)
			{
				// A null value is pushed as a new StackValue holding null rather than as a raw
				// object.
				vmContext.Stack.Push(new StackValue(null));
			}
			else if (type.GetType().IsAssignableFrom(value.GetType()))
			{
				vmContext.Stack.Push(value);
			}
			else
			{
                try
                {
                    vmContext.Stack.Push(value);
                }
                catch (InvalidCastException)
                {
                    throw new InvalidCastException(string.Format("Invalid casting {0} to {1}", value, type));
                }
			}
			state = ExecutionState.Continue;
			vmContext.Pc++;
		}
	}

    /// <summary>
    /// Conditional branch that pops right then left, tests equality in the left value's type and
    /// jumps to the operand's label on a match.
    /// </summary>
    public class EqualOperation : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue right = vmContext.Stack.Pop();
            StackValue left = vmContext.Stack.Pop();
            bool flag = false;
            // The right value is converted to the left's type before comparing, so Int32 4 equals
            // Double 3.5, because Convert.ToInt32 rounds 3.5 to the even 4.
            if (left.IsInt16())
            {
                flag = (((short)left.GetValue()) == Convert.ToInt16(right.GetValue()));
            } else if (left.IsInt32())
            {
                flag = ((int) left.GetValue()) == Convert.ToInt32(right.GetValue());
            }
            else if (left.IsInt64())
            {
                flag = (((long) left.GetValue()) == Convert.ToInt64(right.GetValue()));
            }
            else if (left.IsUInt16())
            {
                flag = (((ushort) left.GetValue()) == Convert.ToUInt16(right.GetValue()));
            }
            else if (left.IsUInt32())
            {
                flag = (((uint) left.GetValue()) == Convert.ToUInt32(right.GetValue()));
            }
            else if (left.IsUInt64())
            {
                flag = (((ulong) left.GetValue()) == Convert.ToUInt64(right.GetValue()));
            }
            else if (left.IsDouble())
            {
                double num = (double) left.GetValue();
                // A NaN on either side gives false, the same result == gives for NaN on its own.
                if (!double.IsNaN(num) && !double.IsNaN(Convert.ToDouble(right.GetValue())))
                {
                    flag = num == Convert.ToDouble(right.GetValue());
                }
                else
                {
                    flag = false;
                }
            }
            else if (left.IsByte())
            {
                flag = (((byte)left.GetValue()) == Convert.ToByte(right.GetValue()));
            }
            else if (left.IsDecimal())
            {
                flag = ((decimal)left.GetValue()) == Convert.ToDecimal(right.GetValue());
            }
            else if (left.IsSByte())
            {
                flag = (((sbyte)left.GetValue()) == Convert.ToSByte(right.GetValue()));
            }
            else if (left.IsSingle())
            {
                if (!float.IsNaN((float)left.GetValue()) && !float.IsNaN(Convert.ToSingle(right.GetValue())))
                {
                    flag = (((float)left.GetValue()) == Convert.ToSingle(right.GetValue()));
                } else 
                    flag = false;
            } else if (left.IsChar())
            {
                flag = (((char) left.GetValue()) == Convert.ToChar(right.GetValue()));
            } else
            {
                // Both sides are typed object here, so == compares references: two distinct string
                // instances with equal text are not equal, while two nulls are.
                flag = (left.GetValue()) == (right.GetValue());
            }

            object object1 = right.GetValue();
            object object2 = left.GetValue();
            // The jump is taken when the typed comparison matched or when both raw values are
            // null.
            if (flag || (object1 == null && object2 == null))
            {
                // The operand is a label index, which ResolveLabel turns into the instruction
                // position stored in Pc.
                int index = (int)instruction.Operand.GetValue();
                int destPC = vmContext.ResolveLabel(index);
                vmContext.Pc = destPC;
            }
            else
            {
                vmContext.Pc++;
            }
            state = ExecutionState.Continue;
        }
    }

    /// <summary>
    /// Conditional branch that pops right then left and jumps to the operand's label when left is
    /// strictly greater, comparing in the left value's type.
    /// </summary>
    public class GreaterOperation : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue right = vmContext.Stack.Pop();
            StackValue left = vmContext.Stack.Pop();
            bool flag = false;
            if (left.IsInt16())
            {
                // The right value is converted first, so a left UInt32 5 against a right Int32 -1
                // throws OverflowException in Convert.ToUInt32 instead of comparing.
                flag = ((short)left.GetValue()) > Convert.ToInt16(right.GetValue());
            }
            else if (left.IsInt32())
            {
                flag = ((int)left.GetValue()) > Convert.ToInt32(right.GetValue());
            }
            else if (left.IsInt64())
            {
                flag = ((long)left.GetValue()) > Convert.ToInt64(right.GetValue());
            }
            else if (left.IsUInt16())
            {
                flag = ((ushort)left.GetValue()) > Convert.ToUInt16(right.GetValue());
            }
            else if (left.IsUInt32())
            {
                flag = ((uint)left.GetValue()) > Convert.ToUInt32(right.GetValue());
            }
            else if (left.IsUInt64())
            {
                flag = ((ulong)left.GetValue()) > Convert.ToUInt64(right.GetValue());
            }
            else if (left.IsDouble())
            {
                double num = (double)left.GetValue();
                // A NaN on either side gives false, so the branch never jumps on NaN.
                if (!double.IsNaN(num) && !double.IsNaN(Convert.ToDouble(right.GetValue())))
                {
                    flag = num > Convert.ToDouble(right.GetValue());
                }
                else
                {
                    flag = false;
                }
            }
            else if (left.IsByte())
            {
                flag = ((byte)left.GetValue()) > Convert.ToByte(right.GetValue());
            }
            else if (left.IsDecimal())
            {
                flag = ((decimal)left.GetValue()) > Convert.ToDecimal(right.GetValue());
            }
            else if (left.IsSByte())
            {
                flag = ((sbyte)left.GetValue()) > Convert.ToSByte(right.GetValue());
            }
            else if (left.IsSingle())
            {
                if (!float.IsNaN((float)left.GetValue()) && !float.IsNaN(Convert.ToSingle(right.GetValue())))
                {
                    flag = (((float)left.GetValue()) > Convert.ToSingle(right.GetValue()));
                }
                else
                    flag = false;
            }
            else if (left.IsChar())
            {
                flag = ((char)left.GetValue()) > Convert.ToChar(right.GetValue());
            }
            else
            {
                // Any type outside the numeric and Char set throws here, after both operands have
                // been popped.
                throw new InvalidOperationException("what is this?");
            }

            // A true test jumps to the resolved label; otherwise execution falls through to the
            // next instruction.
            if (flag)
            {
                int index = (int)instruction.Operand.GetValue();
                int destPC = vmContext.ResolveLabel(index);
                vmContext.Pc = destPC;
            }
            else
            {
                vmContext.Pc++;
            }
            state = ExecutionState.Continue;
        }
    }

    /// <summary>
    /// Conditional branch that pops right then left and jumps to the operand's label when left is
    /// greater than or equal to right in the left value's type.
    /// </summary>
    public class GreaterOrEqualOperation : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue right = vmContext.Stack.Pop();
            StackValue left = vmContext.Stack.Pop();
            bool flag = false;
            if (left.IsInt16())
            {
                flag = ((short)left.GetValue()) >= Convert.ToInt16(right.GetValue());
            }
            else if (left.IsInt32())
            {
                flag = ((int)left.GetValue()) >= Convert.ToInt32(right.GetValue());
            }
            else if (left.IsInt64())
            {
                flag = ((long)left.GetValue()) >= Convert.ToInt64(right.GetValue());
            }
            else if (left.IsUInt16())
            {
                flag = ((ushort)left.GetValue()) >= Convert.ToUInt16(right.GetValue());
            }
            else if (left.IsUInt32())
            {
                // Written as not-less-than, which equals >= for integers, e.g. 5 against 5 gives i
                // = 0 and flag true.
                int i = ((uint) left.GetValue()) < Convert.ToUInt32(right.GetValue()) ? 1 : 0;
                flag = (i == 0); 
            }
            else if (left.IsUInt64())
            {
                flag = ((ulong)left.GetValue()) >= Convert.ToUInt64(right.GetValue());
            }
            else if (left.IsDouble())
            {
                double num = (double)left.GetValue();
                // A NaN on either side forces false, so NaN is never treated as greater than or
                // equal to anything.
                if (!double.IsNaN(num) && !double.IsNaN(Convert.ToDouble(right.GetValue())))
                {
                    flag = num >= Convert.ToDouble(right.GetValue());
                }
                else
                {
                    flag = false;
                }
            }
            else if (left.IsByte())
            {
                flag = ((byte)left.GetValue()) >= Convert.ToByte(right.GetValue());
            }
            else if (left.IsDecimal())
            {
                flag = ((decimal)left.GetValue()) >= Convert.ToDecimal(right.GetValue());
            }
            else if (left.IsSByte())
            {
                // SByte uses the same not-less-than form; -3 against -3 gives i = 0 and flag true.
                int i = ((sbyte) left.GetValue()) < Convert.ToSByte(right.GetValue()) ? 1 : 0;
                flag = (i == 0);
            }
            else if (left.IsSingle())
            {
                if (!float.IsNaN((float)left.GetValue()) && !float.IsNaN(Convert.ToSingle(right.GetValue())))
                {
                    flag = ((float)left.GetValue()) >= Convert.ToSingle(right.GetValue());
                }
                else
                    flag = false;
            }
            else if (left.IsChar())
            {
                flag = ((char)left.GetValue()) >= Convert.ToChar(right.GetValue());
            }
            else
            {
                // Any type outside the numeric and Char set throws, with both operands already
                // popped.
                throw new InvalidOperationException("what is this?");
            }

            if (flag)
            {
                int index = (int)instruction.Operand.GetValue();
                int destPC = vmContext.ResolveLabel(index);
                vmContext.Pc = destPC;
            }
            else
            {
                vmContext.Pc++;
            }
            state = ExecutionState.Continue;
        }
    }

    /// <summary>
    /// Conditional branch that pops right then left and jumps to the operand's label when left is
    /// less than or equal to right in the left value's type.
    /// </summary>
    public class LessOrEqualOperation : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmContext vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue right = vmContext.Stack.Pop();
            StackValue left = vmContext.Stack.Pop();
            bool flag = false;
            if (left.IsInt16())
            {
                flag = ((short)left.GetValue()) <= Convert.ToInt16(right.GetValue());
            }
            else if (left.IsInt32())
            {
                flag = ((int)left.GetValue()) <= Convert.ToInt32(right.GetValue());
            }
            else if (left.IsInt64())
            {
                flag = ((long)left.GetValue()) <= Convert.ToInt64(right.GetValue());
            }
            else if (left.IsUInt16())
            {
                flag = ((ushort)left.GetValue()) <= Convert.ToUInt16(right.GetValue());
            }
            else if (left.IsUInt32())
            {
                flag = ((uint)left.GetValue()) <= Convert.ToUInt32(right.GetValue());
            }
            else if (left.IsUInt64())
            {
                flag = ((ulong)left.GetValue()) <= Convert.ToUInt64(right.GetValue());
            }
            else if (left.IsDouble())
            {
                // A NaN on either side forces false and the branch falls through.
                if (!double.IsNaN((double)left.GetValue()) && !double.IsNaN(Convert.ToDouble(right.GetValue())))
                {
                    double num = (double)left.GetValue();
                    flag = num <= Convert.ToDouble(right.GetValue());
                }
                else
                {
                    flag = false;
                }
            }
            else if (left.IsByte())
            {
                flag = ((byte)left.GetValue()) <= Convert.ToByte(right.GetValue());
            }
            else if (left.IsDecimal())
            {
                flag = ((decimal)left.GetValue()) <= Convert.ToDecimal(right.GetValue());
            }
            else if (left.IsSByte())
            {
                // Written as not-greater-than, which equals <= for integers, e.g. -2 against 1
                // gives i = 0 and flag true.
                int i = ((sbyte) left.GetValue()) > Convert.ToSByte(right.GetValue()) ? 1 : 0;
                flag = (i == 0);
            }
            else if (left.IsSingle())
            {
                if (!float.IsNaN((float)left.GetValue()) && !float.IsNaN(Convert.ToSingle(right.GetValue())))
                {
                    flag = ((float)left.GetValue()) <= Convert.ToSingle(right.GetValue());
                }
                else
                    flag = false;
            }
            else if (left.IsChar())
            {
                flag = ((char)left.GetValue()) <= Convert.ToChar(right.GetValue());
            }
            else
            {
                // Any type outside the numeric and Char set throws, after both operands have been
                // popped.
                throw new InvalidOperationException("what is this?");
            }

            // Jumps to the resolved label when the test holds and otherwise moves on to the next
            // instruction.
            if (flag)
            {
                int index = (int)instruction.Operand.GetValue();
                int destPC = vmContext.ResolveLabel(index);
                vmContext.Pc = destPC;
            }
            else
            {
                vmContext.Pc++;
            }

            state = ExecutionState.Continue;
        }
    }
}
