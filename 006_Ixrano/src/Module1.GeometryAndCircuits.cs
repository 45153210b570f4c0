/*
 * Low-level helpers work directly on native memory by fixed byte offsets: geometry tests on
 * axis-aligned segments and rectangles, memory moves and fills for vectors, teardown of tree
 * nodes, and field accessors for circuit records. Iterators here share a two-word layout, with the
 * owning container in word 0 and the position in word 4; the CreateIterator-style functions fill
 * it and the not-equals functions check it. Allocation helpers follow a single pattern: allocate
 * with @new, build inside a try, and release in a finally if building threw. A few managed helpers
 * search linked string nodes and reach a CircuitDiagram through a stored GCHandle.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using cliext;
using System.Collections.Generic;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.Circuit.User;
using System.Diagnostics;

internal partial class Module1
{
	/// <summary>
	/// The node's value starts at byte 12; dzs is applied to the part of that value that begins 4
	/// bytes further in.
	/// </summary>
	internal static unsafe void ClearNodeValue(Standard.ug* allocator, Standard.ts._Node* node)
	{
		Standard.sy* value = (Standard.sy*)((nint)node + 12);
		dzs((Standard.sv*)((nint)value + 4));
	}

	/// <summary>
	/// Walks the chain of links at offset 0 and recurses into the link at offset 8 for each node,
	/// deleting nodes as it goes, until it reaches a node whose byte at offset 17 is nonzero. Both
	/// links are read before the delete, because the node's memory is gone afterwards.
	/// </summary>
	internal static unsafe void DestroyTree(Standard.qy* tree, Standard.tu._Node* rootNode)
	{
		Standard.tu._Node* node = rootNode;
		while (*(sbyte*)((nint)rootNode + 17) == 0)
		{
			Standard.tu._Node* right = (Standard.tu._Node*)(*(int*)((nint)node + 8));
			DestroyTree(tree, right);
			node = (Standard.tu._Node*)(*(int*)node);
			delete((void*)rootNode);
			rootNode = node;
		}
	}

	internal static unsafe Standard.tu* InitContainerHead(Standard.tu* container, Standard.IntLess* _Parg, Standard.ma* _Al)
	{
		Standard.IntLess argument = *_Parg;
		void* memory = @new(4u);
		Standard._Aux_cont* block = (Standard._Aux_cont*)memory;
		bool constructed = false;
		Standard._Aux_cont* aux;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)container;
				aux = (Standard._Aux_cont*)memory;
			}
			else
			{
				aux = null;
			}
			constructed = true;
		}
		finally
		{
			// constructed stays false only when the try body throws, so the block is released on
			// that path alone and is otherwise owned by the container.
			if (!constructed)
			{
				delete((void*)block, memory);
			}
		}
		*(int*)container = (int)aux;
		return container;
	}

	/// <summary>
	/// The layout holds two extents, one at byte 4 and one at byte 28, and these two accessors
	/// return their addresses.
	/// </summary>
	internal static unsafe Circuit2.User2.Extent* GetFirstExtent(Circuit2.User2.RectPairLayout* layout)
	{
		return (Circuit2.User2.Extent*)((nint)layout + 4);
	}

	internal static unsafe Circuit2.User2.Extent* GetSecondExtent(Circuit2.User2.RectPairLayout* layout)
	{
		return (Circuit2.User2.Extent*)((nint)layout + 28);
	}

	internal static unsafe int* GetSecondaryCoord(Circuit2.User2.RectPair* rect)
	{
		return (int*)((nint)rect + 4);
	}

	/// <summary>
	/// Checks rect against three extents inside other, at bytes 4, 16 and 28, in that order. It
	/// returns true at the first hit, so any later extents are not tested.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RectOverlapsAnyExtent(Circuit2.User2.RectPair* rect, Circuit2.User2.RectPair* other)
	{
		if (!IsPointInArea(rect, (Circuit2.User2.Extent*)((nint)other + 4)))
		{
			bool inSecond = IsPointInArea(rect, (Circuit2.User2.Extent*)((nint)other + 16));
			int result;
			if (!inSecond)
			{
				bool inThird = IsPointInArea(rect, (Circuit2.User2.Extent*)((nint)other + 28));
				if (inThird)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
			else
			{
				result = 1;
			}
			return (byte)result != 0;
		}
		return true;
	}

	/// <summary>
	/// Grows the rectangle by size around its current span. Whichever X edge is smaller moves down
	/// by half the width and the other edge moves up by the remainder, so an odd width is not lost.
	/// Example: edges 4 and 16 with width 7 give halfWidth 3, so the edges become 1 and 20 and the
	/// span grows by exactly 7.
	/// </summary>
	internal static unsafe Circuit2.User2.RectPair* ResizeRectAroundCenter(Circuit2.User2.RectPair* rect, Circuit2.User2.Extent* size)
	{
		int halfWidth = *(int*)size / 2;
		int halfHeight = *(int*)((nint)size + 4) / 2;
		// The comparison decides which stored edge is the low one, so the rectangle keeps its
		// edges in the same order whichever way they are stored.
		if (*(int*)((nint)rect + 4) <= *(int*)((nint)rect + 16))
		{
			*(int*)((nint)rect + 4) = *(int*)((nint)rect + 4) - halfWidth;
			*(int*)((nint)rect + 16) = *(int*)((nint)rect + 16) + (*(int*)size - halfWidth);
		}
		else
		{
			*(int*)((nint)rect + 16) = *(int*)((nint)rect + 16) - halfWidth;
			*(int*)((nint)rect + 4) = *(int*)((nint)rect + 4) + (*(int*)size - halfWidth);
		}
		if (*(int*)((nint)rect + 8) <= *(int*)((nint)rect + 20))
		{
			*(int*)((nint)rect + 8) = *(int*)((nint)rect + 8) - halfHeight;
			*(int*)((nint)rect + 32) = *(int*)((nint)rect + 32) + (*(int*)((nint)size + 4) - halfHeight);
		}
		else
		{
			*(int*)((nint)rect + 32) = *(int*)((nint)rect + 32) - halfHeight;
			*(int*)((nint)rect + 8) = *(int*)((nint)rect + 8) + (*(int*)((nint)size + 4) - halfHeight);
		}
		return rect;
	}

	/// <summary>
	/// Copies the leading word, then lets dzu copy the part that starts at byte 4. The target is
	/// returned so that calls can be chained.
	/// </summary>
	internal static unsafe Standard.sy* CopyNodeValue(Standard.sy* target, Standard.sx* _Right)
	{
		*(int*)target = *(int*)_Right;
		dzu((Standard.sv*)((nint)target + 4), (Standard.sv*)((nint)_Right + 4));
		return target;
	}

	internal static unsafe void AssignRangeForward(Standard.qv* vector, Standard.qv.qw _Where, Standard.qv.qw _First, Standard.qv.qw _Last)
	{
		// The empty tag value selects the forward-iterator overload of the core routine.
		Standard.forward_iterator_tag forward_iterator_tag = default(Standard.forward_iterator_tag);
		AssignRangeForwardCore(vector, _Where, _First, _Last, forward_iterator_tag);
	}

	/// <summary>
	/// Copies the shorts in [_First, _Last) to _Ptr and returns the end of the copied block.
	/// Example: a 6-byte source gives count 3 and byteCount 6, and the result is _Ptr + 3.
	/// memmove_s tolerates overlapping ranges, which matters when a vector shifts its own elements.
	/// </summary>
	internal static unsafe short* MoveShortRangeForward(Standard.tc* vector, short* _First, short* _Last, short* _Ptr)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 1);
		int byteCount = (int)count * 2;
		nint end = byteCount + (nint)_Ptr;
		// With an empty range no copy is made, and the returned pointer equals _Ptr.
		if (count > 0u)
		{
			memmove_s((void*)_Ptr, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (short*)end;
	}

	/// <summary>
	/// Mirrors the forward move, except that _Dest marks the end of the destination. The block is
	/// placed just below _Dest, and its start is returned. Example: 3 shorts with _Dest at byte 100
	/// put the block at bytes 94 to 99 and return 94.
	/// </summary>
	internal static unsafe short* MoveShortRangeBackward(short* _First, short* _Last, short* _Dest)
	{
		int count = (int)((nint)_Last - (nint)_First >> 1);
		int byteCount = count * 2;
		short* result = (short*)((nint)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s((void*)result, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return result;
	}

	internal static unsafe void ReleaseLinePoint(Standard.uk* node)
	{
		DestroyLinePoint((Circuit2.User2.LineList.LinePP*)node);
	}

	/// <summary>
	/// Both iterators must name the same non-null container in word 0, or _invalid_parameter_noinfo
	/// is called. Only after that are the positions in word 4 compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEquals(Standard.qv.qw* iterator, Standard.qv.qw* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		int hasContainer;
		if (container == 0)
		{
			hasContainer = 0;
		}
		else
		{
			hasContainer = 1;
		}
		// The non-short-circuit | evaluates both conditions, and either a missing container or
		// differing containers triggers the parameter check.
		if (((byte)hasContainer == 0) | ((int)container != *(int*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
	}

	internal static unsafe void FreeHandleUq(Standard.uq* handle)
	{
		delete((void*)(*(int*)handle));
	}

	internal static unsafe void FreeHandleUr(Standard.ur* handle)
	{
		delete((void*)(*(int*)handle));
	}

	internal static unsafe Standard.uq* AllocateAuxUq(Standard.uq* owner, Standard.ul* _Al)
	{
		void* memory = @new(4u);
		Standard._Aux_cont* block = (Standard._Aux_cont*)memory;
		bool constructed = false;
		Standard._Aux_cont* aux;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				aux = (Standard._Aux_cont*)memory;
			}
			else
			{
				aux = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)block, memory);
			}
		}
		*(int*)owner = (int)aux;
		return owner;
	}

	/// <summary>
	/// Only the node memory is released here. The count argument plays no part.
	/// </summary>
	internal static unsafe void FreeNodeUs(Standard.uu* allocator, Standard.us._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void FreeNodeUt(Standard.uv* allocator, Standard.ut._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Copy-constructs _Val into storage that the caller has already allocated, and does nothing
	/// when _Ptr is null.
	/// </summary>
	internal static unsafe void ConstructLinePoint(Standard.tl* allocator, Standard.uk* _Ptr, Standard.uk* _Val)
	{
		void* memory = (void*)_Ptr;
		Standard.uk* node = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				CopyConstructLinePoint(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			// This path is reached only when CopyConstructLinePoint throws, and it releases the
			// storage before the exception continues.
			if (!constructed)
			{
				delete((void*)node, memory);
			}
		}
	}

	/// <summary>
	/// Returns true only when all three flag bytes, at 12, 24 and 36, are zero. A single nonzero
	/// flag makes it false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreAllFlagsClear(Circuit2.User2.RectPair* rect)
	{
		int result;
		if ((*(sbyte*)((nint)rect + 12) == 0) && (*(sbyte*)((nint)rect + 24) == 0) && (*(sbyte*)((nint)rect + 36) == 0))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Segments hold start x at byte 0, start y at 4, end x at 12 and end y at 16. p0 is cleared
	/// first, so a miss leaves the point at (0,0) with its flag byte at 8 cleared. Only
	/// axis-aligned cases are handled, and a diagonal s0 always returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ComputeSegmentIntersection(Circuit2.User2.SegmentPair* s0, Circuit2.User2.SegmentPair* s1, Circuit2.User2.Extent* p0, Circuit2.User2.Extent* p1)
	{
		bool result = false;
		*(int*)p0 = 0;
		*(int*)((nint)p0 + 4) = 0;
		*(sbyte*)((nint)p0 + 8) = 0;
		// s0 is horizontal when its start y equals its end y.
		int firstY = *(int*)((nint)s0 + 4);
		if (firstY == *(int*)((nint)s0 + 16))
		{
			int secondY = *(int*)((nint)s1 + 4);
			if (secondY == *(int*)((nint)s1 + 16))
			{
				// Two horizontal segments count as touching only on the same y, and then only if
				// either end x of s1 lies inside s0's x span. The reported point is s0's start,
				// not the overlap itself.
				if (firstY == secondY)
				{
					int secondX = *(int*)s1;
					int firstX = *(int*)s0;
					int startInside;
					// These range checks assume s0's start x is no greater than its end x. If they
					// are reversed, the span is empty and nothing matches.
					if (secondX >= firstX && secondX <= *(int*)((nint)s0 + 12))
					{
						startInside = 1;
					}
					else
					{
						startInside = 0;
					}
					if (((byte)startInside != 0) || IsValueInRange((int*)((nint)s1 + 12), (int*)s0, (int*)((nint)s0 + 12)))
					{
						result = true;
						*(int*)p0 = firstX;
						*(sbyte*)((nint)p0 + 8) = 1;
						*(int*)((nint)p0 + 4) = *(int*)((nint)s0 + 4);
						*(sbyte*)((nint)p0 + 8) = 1;
					}
				}
			}
			else
			{
				// s1 is treated as vertical at its start x. Example: s0 (0,5)-(10,5) and s1
				// (4,0)-(4,9) give crossX 4, which lies in [0,10], and y 5, which lies in [0,9],
				// so the point is (4,5).
				int crossX = *(int*)s1;
				int crossInside;
				if (crossX >= *(int*)s0 && crossX <= *(int*)((nint)s0 + 12))
				{
					crossInside = 1;
				}
				else
				{
					crossInside = 0;
				}
				if (((byte)crossInside != 0) && IsValueInRange((int*)((nint)s0 + 4), (int*)((nint)s1 + 4), (int*)((nint)s1 + 16)))
				{
					result = true;
					*(int*)p0 = crossX;
					*(sbyte*)((nint)p0 + 8) = 1;
					*(int*)((nint)p0 + 4) = *(int*)((nint)s0 + 4);
					*(sbyte*)((nint)p0 + 8) = 1;
				}
			}
		}
		else if (*(int*)s0 == *(int*)((nint)s0 + 12))
		{
			// From here s0 is vertical, because its start x equals its end x, and the cases mirror
			// the horizontal branch with the axes swapped.
			int* secondEndX = GetPointX((Circuit2.User2.Extent*)((nint)s1 + 12));
			int* secondStartX = GetPointX((Circuit2.User2.Extent*)s1);
			int secondX = *secondStartX;
			if (secondX == *secondEndX)
			{
				int* firstX = GetPointX((Circuit2.User2.Extent*)s0);
				if (*firstX == secondX)
				{
					int* firstEndY = GetPointY((Circuit2.User2.Extent*)((nint)s0 + 12));
					int* firstStartY = GetPointY((Circuit2.User2.Extent*)s0);
					if (IsValueInRange(GetPointY((Circuit2.User2.Extent*)s1), firstStartY, firstEndY) || IsValueInRange(GetPointY((Circuit2.User2.Extent*)((nint)s1 + 12)), firstStartY, firstEndY))
					{
						result = true;
						SetPointX(p0, firstX);
						SetPointY(p0, firstStartY);
					}
				}
			}
			else
			{
				// s1 is treated as horizontal, so the crossing is at s0's x and s1's start y.
				int* crossX = GetPointX((Circuit2.User2.Extent*)s0);
				if (IsValueInRange(crossX, secondStartX, secondEndX))
				{
					int* crossY = GetPointY((Circuit2.User2.Extent*)s1);
					if (IsValueInRange(crossY, GetPointY((Circuit2.User2.Extent*)s0), GetPointY((Circuit2.User2.Extent*)((nint)s0 + 12))))
					{
						result = true;
						SetPointX(p0, crossX);
						SetPointY(p0, crossY);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Vertical means equal x with different y, and horizontal means equal y with different x.
	/// Differing in both gives diagonal, and identical points give none.
	/// </summary>
	internal static unsafe Circuit2.User2.Hvd_dir ClassifyOrientation(Circuit2.User2.Extent* lhs, Circuit2.User2.Extent* rhs)
	{
		Circuit2.User2.Hvd_dir result;
		if (*(int*)lhs == *(int*)rhs)
		{
			if (*(int*)((nint)lhs + 4) != *(int*)((nint)rhs + 4))
			{
				result = Circuit2.User2.Hvd_dir.Hvd_Vertical;
			}
			else
			{
				result = Circuit2.User2.Hvd_dir.Hvd_None;
			}
		}
		else
		{
			if (*(int*)((nint)lhs + 4) != *(int*)((nint)rhs + 4))
			{
				result = Circuit2.User2.Hvd_dir.Hvd_Diagonal;
			}
			else
			{
				result = Circuit2.User2.Hvd_dir.Hvd_Horizontal;
			}
		}
		return result;
	}

	internal static unsafe void FreeHandleUw(Standard.uw* handle)
	{
		delete((void*)(*(int*)handle));
	}

	internal static unsafe void FreeNodeUx(Standard.uy* allocator, Standard.ux._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Builds a point from the rectangle's words at 16 and 32 and sets the valid flag at byte 8.
	/// </summary>
	internal static unsafe Circuit2.User2.Extent* GetCornerExtent(Circuit2.User2.RectPair* rect, Circuit2.User2.Extent* result)
	{
		*(int*)result = *(int*)((nint)rect + 16);
		*(int*)((nint)result + 4) = *(int*)((nint)rect + 32);
		*(sbyte*)((nint)result + 8) = 1;
		return result;
	}

	/// <summary>
	/// The source vector's elements are 12 bytes each, running from the begin word at 12 to the end
	/// word at 16. endType -4 appends them last to first. Values -3 and -2 append from the middle
	/// outward, and every other value appends in order.
	/// </summary>
	internal static unsafe void CollectLinePoints(Circuit2.User2.LineList* lineList, int endType, Standard.ExtentVector* sourceLine, Standard.ExtentVector* targetLine)
	{
		int count = (*(int*)((nint)sourceLine + 16) - *(int*)((nint)sourceLine + 12)) / 12;
		if (endType == -4)
		{
			int index = count - 1;
			if (index >= 0)
			{
				int offset = index * 12;
				do
				{
					// The bound is recomputed from the vector on each pass, and an out-of-range
					// index calls _invalid_parameter_noinfo.
					if ((uint)index >= (uint)((*(int*)((nint)sourceLine + 16) - *(int*)((nint)sourceLine + 12)) / 12))
					{
						_invalid_parameter_noinfo();
					}
					AppendWirePoint(targetLine, offset + *(int*)((nint)sourceLine + 12));
					index--;
					offset -= 12;
				}
				while (index >= 0);
			}
			return;
		}
		if (endType <= -4 || endType > -2)
		{
			int index = 0;
			if (0 < count)
			{
				int offset = 0;
				do
				{
					if ((uint)index >= (uint)((*(int*)((nint)sourceLine + 16) - *(int*)((nint)sourceLine + 12)) / 12))
					{
						_invalid_parameter_noinfo();
					}
					AppendWirePoint(targetLine, offset + *(int*)((nint)sourceLine + 12));
					index++;
					offset += 12;
				}
				while (index < count);
			}
			return;
		}
		// Works outward from the middle by taking one element on the left, then one on the right.
		// Example: with count 5, leftCount is 2 and rightNumber is 3, giving the order 1,2,0,3,4.
		// With count 4 the order is 1,2,0,3.
		int leftCount = count / 2;
		int rightNumber = leftCount + 1;
		uint rightOffset = (uint)(rightNumber * 12 - 12);
		uint leftOffset = (uint)(leftCount * 12 - 12);
		int rightIndex = rightNumber - 1;
		int leftIndex = leftCount - 1;
		// The loop keeps going while either side has elements left, so with an odd count the extra
		// element on the right is appended alone at the end.
		while (leftCount >= 1 || rightNumber <= count)
		{
			if (leftCount >= 1)
			{
				if ((uint)leftIndex >= (uint)((*(int*)((nint)sourceLine + 16) - *(int*)((nint)sourceLine + 12)) / 12))
				{
					_invalid_parameter_noinfo();
				}
				AppendWirePoint(targetLine, (int)leftOffset + *(int*)((nint)sourceLine + 12));
			}
			if (rightNumber <= count)
			{
				if ((uint)rightIndex >= (uint)((*(int*)((nint)sourceLine + 16) - *(int*)((nint)sourceLine + 12)) / 12))
				{
					_invalid_parameter_noinfo();
				}
				AppendWirePoint(targetLine, (int)rightOffset + *(int*)((nint)sourceLine + 12));
			}
			leftCount--;
			leftOffset -= 12;
			leftIndex--;
			rightNumber++;
			rightOffset += 12;
			rightIndex++;
		}
	}

	/// <summary>
	/// Both bounds are inclusive, and min must not exceed max or nothing is in range. Example: 5 is
	/// in [5,9] but not in [9,5].
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsValueInRange(int* val, int* min, int* max)
	{
		int value = *val;
		int result;
		if (value >= *min && value <= *max)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPointOnSegment(Circuit2.User2.Extent* p, Circuit2.User2.Extent* p0, Circuit2.User2.Extent* p1)
	{
		bool result = false;
		int startX = *(int*)p0;
		int endX = *(int*)p1;
		if (startX == endX && *(int*)p == startX)
		{
			int startY = *(int*)((nint)p0 + 4);
			int pointY = *(int*)((nint)p + 4);
			if (startY <= pointY && pointY <= *(int*)((nint)p1 + 4))
			{
				result = true;
			}
			else if (*(int*)((nint)p1 + 4) <= pointY && pointY <= startY)
			{
				result = true;
			}
		}
		else
		{
			// The vertical test is reached first. If it fails, the horizontal test is tried, which
			// also covers a segment whose x values match but whose x differs from p's.
			int startY = *(int*)((nint)p0 + 4);
			if (startY == *(int*)((nint)p1 + 4) && *(int*)((nint)p + 4) == startY)
			{
				int pointX = *(int*)p;
				if (startX <= pointX && pointX <= endX)
				{
					result = true;
				}
				else if (endX <= pointX && pointX <= startX)
				{
					result = true;
				}
			}
		}
		return result;
	}

	internal static unsafe void ResetComponentBase(Standard.vc* iterator)
	{
		DestroyListId((Standard.ListId*)iterator);
	}

	/// <summary>
	/// Compares the words at byte 24 as unsigned values, so a negative stored value ranks above
	/// every positive one.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsGreaterByPriority(Standard.NativeLink* p1, Standard.NativeLink* p2)
	{
		return (byte)((uint)(*(int*)((nint)p1 + 24)) > (uint)(*(int*)((nint)p2 + 24)) ? 1 : 0) != 0;
	}

	internal static unsafe Standard.kc* GetPinConnectionList(Circuit2.User2.PinlistDiagramPlaceStrategy* strategy)
	{
		return (Standard.kc*)((nint)strategy + 4);
	}

	/// <summary>
	/// Returns the start end's pin list when the owner of the start end is affected. Otherwise it
	/// returns the finish end's list, without checking the finish owner.
	/// </summary>
	internal static unsafe Standard.ListLink* GetConnectionEndForPin(Circuit2.User2.PinlistDiagramPlaceStrategy* strategy, Circuit2.CircuitEntities.Connection* connection)
	{
		Circuit2.CircuitEntities.ConnectionEnd* start = GetStartEnd(connection);
		Circuit2.CircuitEntities.ConnectionEnd* finish = GetFinishEnd(connection);
		if (IsAffected(GetEndOwner(start)))
		{
			return GetEndPinList(start);
		}
		return GetEndPinList(finish);
	}

	internal static unsafe uint GetIndexValue(Standard.qd* tree)
	{
		return (uint)(*(int*)((nint)tree + 28));
	}

	internal static unsafe Standard.iu.jx* ResetPairToZero(Standard.iu.jx* pair)
	{
		*(int*)pair = 0;
		*(int*)((nint)pair + 4) = 0;
		return pair;
	}

	/// <summary>
	/// Builds a two-word pair in iterator layout from source: the container from word 0 and the
	/// position from byte 20.
	/// </summary>
	internal static unsafe Standard.vo.vq* CopyOffsetPair(Standard.vo* source, Standard.vo.vq* _Result)
	{
		*(int*)((nint)_Result + 4) = *(int*)((nint)source + 20);
		*(int*)_Result = *(int*)source;
		return _Result;
	}

	/// <summary>
	/// A zeroed pair has no container, so it fails the container check in the not-equals functions.
	/// </summary>
	internal static unsafe Standard.vo.vq* ResetPairVq(Standard.vo.vq* pair)
	{
		*(int*)pair = 0;
		*(int*)((nint)pair + 4) = 0;
		return pair;
	}

	/// <summary>
	/// Uses the same container check and position comparison as IteratorNotEquals.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsNotEqualVp(Standard.vo.vp* iterator, Standard.vo.vp* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		int hasContainer;
		if (container == 0)
		{
			hasContainer = 0;
		}
		else
		{
			hasContainer = 1;
		}
		if (((byte)hasContainer == 0) | ((int)container != *(int*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
	}

	internal static unsafe void FreeHandleQg(Standard.qg* handle)
	{
		delete((void*)(*(int*)handle));
	}

	internal static unsafe void FreeHandleWa(Standard.wa* handle)
	{
		delete((void*)(*(int*)handle));
	}

	internal static unsafe void FreeHandleWb(Standard.wb* handle)
	{
		delete((void*)(*(int*)handle));
	}

	/// <summary>
	/// Uses the same pattern as AllocateAuxUq: the block and the owner point at each other, and the
	/// block is deleted only if building threw.
	/// </summary>
	internal static unsafe Standard.wa* AllocateAuxWa(Standard.wa* owner, Standard.vv* _Al)
	{
		void* memory = @new(4u);
		Standard._Aux_cont* block = (Standard._Aux_cont*)memory;
		bool constructed = false;
		Standard._Aux_cont* aux;
		try
		{
			if (memory != null)
			{
				*(int*)memory = (int)owner;
				aux = (Standard._Aux_cont*)memory;
			}
			else
			{
				aux = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)block, memory);
			}
		}
		*(int*)owner = (int)aux;
		return owner;
	}

	internal static unsafe void FreeNodeWc(Standard.we* allocator, Standard.wc._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Writes *_Val into _Count consecutive ints and returns _Ptr + _Count. Example: a count of 3
	/// fills 12 bytes and returns _Ptr + 3. A count of 0 writes nothing and returns _Ptr.
	/// </summary>
	internal static unsafe int* FillIntRange(Standard.vt* vector, int* _Ptr, uint _Count, int* _Val)
	{
		int* current = _Ptr;
		uint remaining = _Count;
		if (0u < _Count)
		{
			do
			{
				*current = *_Val;
				remaining--;
				current = (int*)((nint)current + 4);
			}
			while (remaining > 0u);
		}
		return (int*)((int)(_Count * 4u) + (nint)_Ptr);
	}

	/// <summary>
	/// In this node layout, bytes 0, 4 and 8 hold links, byte 20 holds a color flag and byte 21
	/// holds a flag that stops the walk in DestroyQdTree.
	/// </summary>
	internal static unsafe sbyte* GetNodeNilFlag2(Standard.qi._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 21);
	}

	internal static unsafe Standard.qi._Node** GetNodePrevLink(Standard.qi._Node* _Pnode)
	{
		return (Standard.qi._Node**)_Pnode;
	}

	internal static unsafe Standard.qi._Node** GetNodeParentLink2(Standard.qi._Node* _Pnode)
	{
		return (Standard.qi._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe Standard.qi._Node** GetNodeNextLink(Standard.qi._Node* _Pnode)
	{
		return (Standard.qi._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Reads the head node pointer at byte 24 of the tree and returns the address of the head's
	/// slot at byte 4, which is the same slot GetNodeParentLink2 addresses.
	/// </summary>
	internal static unsafe Standard.qi._Node** GetTreeHeadLink(Standard.qd* tree)
	{
		return (Standard.qi._Node**)(*(int*)((nint)tree + 24) + 4);
	}

	internal static unsafe void FreeNodeQi(Standard.qj* allocator, Standard.qi._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe sbyte* GetNodeColorFlag2(Standard.qi._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 20);
	}

	/// <summary>
	/// Uses the same construct-in-place pattern as ConstructLinePoint, this time applied to a
	/// NativeLink.
	/// </summary>
	internal static unsafe void ConstructBvElement(Standard.vv* allocator, Standard.NativeLink* _Ptr, Standard.NativeLink* _Val)
	{
		void* memory = (void*)_Ptr;
		Standard.NativeLink* element = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				CopyConstructNativeLink(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)element, memory);
			}
		}
	}

	/// <summary>
	/// Uses the same teardown as DestroyTree, for this node layout. The walk stops at a node whose
	/// byte 21 is nonzero.
	/// </summary>
	internal static unsafe void DestroyQdTree(Standard.qd* tree, Standard.qi._Node* rootNode)
	{
		Standard.qi._Node* node = rootNode;
		while (*(sbyte*)((nint)rootNode + 21) == 0)
		{
			Standard.qi._Node* right = (Standard.qi._Node*)(*(int*)((nint)node + 8));
			DestroyQdTree(tree, right);
			node = (Standard.qi._Node*)(*(int*)node);
			delete((void*)rootNode);
			rootNode = node;
		}
	}

	/// <summary>
	/// Packs the integer into word 0 and the circuit pointer, truncated to 32 bits, into word 4.
	/// </summary>
	internal static unsafe Standard.wf* MakeCircuitPair(Standard.wf* pair, int _Val1, Circuit2.CircuitEntities.Circuit* _Val2)
	{
		*(int*)pair = _Val1;
		*(int*)((nint)pair + 4) = (int)_Val2;
		return pair;
	}

	internal static unsafe Standard.vs* CopyCircuitPair(Standard.vs* pair, Standard.wf* _Right)
	{
		*(int*)pair = *(int*)_Right;
		*(int*)((nint)pair + 4) = *(int*)((nint)_Right + 4);
		return pair;
	}

	/// <summary>
	/// Unwraps both ranges into iterators, runs FindNodeWithValue, and wraps the node it finds.
	/// When nothing matches, the result is _Last.
	/// </summary>
	internal static cliext.ClrRange FindFirstMatchingString(cliext.ClrRange _First, cliext.ClrRange _Last, ref string _Val)
	{
		cliext.ClrIterator last = default(cliext.ClrIterator);
		last._Mynode = (cliext.Implementation.ClrNode)(object)_Last._Mynode;
		cliext.ClrIterator first = default(cliext.ClrIterator);
		first._Mynode = (cliext.Implementation.ClrNode)(object)_First._Mynode;
		cliext.ClrIterator found = FindNodeWithValue(first, last, ref _Val);
		cliext.ClrRange result = default(cliext.ClrRange);
		result._Mynode = found._Mynode;
		return result;
	}

	/// <summary>
	/// Uses the int version of MoveShortRangeForward: the count is the byte distance shifted right
	/// by 2, and the result is _Ptr + count.
	/// </summary>
	internal static unsafe int* MoveIntRangeForward(Standard.vt* vector, int* _First, int* _Last, int* _Ptr)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int byteCount = (int)count * 4;
		nint end = byteCount + (nint)_Ptr;
		if (count > 0u)
		{
			memmove_s((void*)_Ptr, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return (int*)end;
	}

	/// <summary>
	/// Places the copied ints just below _Dest and returns the start of that block.
	/// </summary>
	internal static unsafe int* MoveIntRangeBackward(int* _First, int* _Last, int* _Dest)
	{
		int count = (int)((nint)_Last - (nint)_First >> 2);
		int byteCount = count * 4;
		int* result = (int*)((nint)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s((void*)result, (uint)byteCount, (void*)_First, (uint)byteCount);
		}
		return result;
	}

	/// <summary>
	/// Walks the nodes one at a time, stopping at _Last or at the first node whose string compares
	/// equal by value.
	/// </summary>
	internal static cliext.ClrIterator FindNodeWithValue(cliext.ClrIterator _First, cliext.ClrIterator _Last, ref string _Val)
	{
		while ((object)_First._Mynode != (object)_Last._Mynode && _First._Mynode._Value != _Val)
		{
			_First._Mynode = _First._Mynode.next_node();
		}
		return _First;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ContainsPrimaryEcuServer(Circuit2.User2.PinListDiagramViewerModel* model, string with)
	{
		IntPtr intPtr = new IntPtr(*(int*)((nint)model + 44));
		System.Collections.Generic.List<string>.Enumerator enumerator = ((CircuitDiagram)((GCHandle)intPtr).Target).PrimaryECUServers.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				if (enumerator.Current == with)
				{
					return true;
				}
			}
			while (enumerator.MoveNext());
		}
		return false;
	}

	/// <summary>
	/// Frees the handle and zeroes the stored word, so later reads see 0 rather than the value of a
	/// handle that has already been freed.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(wi* handle)
	{
		IntPtr intPtr = new IntPtr(*(int*)handle);
		((GCHandle)intPtr).Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Allocates 56 bytes and constructs the model in them. A null allocation returns null, and if
	/// construction throws, the memory is deleted before the exception continues.
	/// </summary>
	internal static unsafe UserFramework2.IReceiver* CreatePinListViewerModel(Circuit2.User2.PinListDiagramViewerPresenter* presenter, IModelWrapper modelWrapper)
	{
		Circuit2.User2.PinListDiagramViewerModel* memory = (Circuit2.User2.PinListDiagramViewerModel*)@new(56u);
		bool constructed = false;
		Circuit2.User2.PinListDiagramViewerModel* model;
		try
		{
			if (memory != null)
			{
				model = ConstructPinListDiagramViewerModel(memory, (UserFramework2.IPresenter*)presenter, modelWrapper);
			}
			else
			{
				model = null;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
		}
		return (UserFramework2.IReceiver*)model;
	}

	/// <summary>
	/// The presenter is not used, and each call returns a new wrapper.
	/// </summary>
	internal static unsafe IModelWrapper CreateModelWrapper(Circuit2.User2.PinListDiagramViewerPresenter* presenter)
	{
		return new PinListDiagramViewerModelWrapper();
	}

	internal static unsafe Circuit2.IBSCircuit* GetBsCircuit(Circuit2.CircuitFactory* factory)
	{
		return (Circuit2.IBSCircuit*)GetCircuitManager();
	}

	internal static unsafe UserFramework2.IBCUserService* GetUserService(Circuit2.CircuitFactory* factory)
	{
		return coa(cnz());
	}

	/// <summary>
	/// getCircuitFactory and getIUSFactory return the same instance, typed differently.
	/// </summary>
	internal static unsafe Circuit2.CircuitFactory* getCircuitFactory()
	{
		return GetCircuitFactoryInstance();
	}

	internal static unsafe UserFramework2.IUSFactory* getIUSFactory()
	{
		return (UserFramework2.IUSFactory*)GetCircuitFactoryInstance();
	}

	internal static unsafe void DoNothingOnCircuit(Circuit2.CircuitEntities.Circuit* circuit)
	{
	}

	/// <summary>
	/// The accessors below return addresses of fields at fixed offsets inside a circuit record.
	/// Only the server pointer at byte 8 is read or written through, as a value.
	/// </summary>
	internal static unsafe Standard.RangeBegin* GetComponentSet(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.RangeBegin*)((nint)circuit + 268);
	}

	internal static unsafe Standard.ListId* GetPrimaryComponent(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListId*)((nint)circuit + 152);
	}

	internal static unsafe Standard.ListId* GetSecondaryComponent(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListId*)((nint)circuit + 12);
	}

	internal static unsafe Standard.ListLink* GetPinListFirst(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListLink*)((nint)circuit + 40);
	}

	internal static unsafe Standard.ListLink* GetPinListSecond(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListLink*)((nint)circuit + 68);
	}

	internal static unsafe Standard.ListLink* GetPinListThird(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListLink*)((nint)circuit + 96);
	}

	internal static unsafe Standard.ListLink* GetPinListFourth(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListLink*)((nint)circuit + 124);
	}

	/// <summary>
	/// The stored word holds the server pointer, and SetServer below writes to the same word.
	/// </summary>
	internal static unsafe Server.IServer* GetServer(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Server.IServer*)(*(int*)((nint)circuit + 8));
	}

	internal static unsafe void SetServer(Circuit2.CircuitEntities.Circuit* circuit, Server.IServer* server)
	{
		*(int*)((nint)circuit + 8) = (int)server;
	}

	internal static unsafe Standard.NativeLink* GetWireList(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.NativeLink*)((nint)circuit + 180);
	}

	internal static unsafe Standard.iu* GetBusList(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.iu*)((nint)circuit + 208);
	}

	internal static unsafe Standard.iu* GetSecondaryBusList(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.iu*)((nint)circuit + 332);
	}

	internal static unsafe Standard.ListId* GetTertiaryComponent(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return (Standard.ListId*)((nint)circuit + 360);
	}

	/// <summary>
	/// A nonzero byte at 388 marks the circuit dirty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDirty(Circuit2.CircuitEntities.Circuit* circuit)
	{
		return *(byte*)((nint)circuit + 388) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ContainsComponentName(Circuit2.CircuitEntities.Circuit* circuit, Standard.ListId* componentName)
	{
		int result;
		if (!ggh(componentName, (Standard.ListId*)((nint)circuit + 448)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Fills iterator layout from the map: the container from the map's word 0 and the position
	/// from its word 24.
	/// </summary>
	internal static unsafe Standard.NativeMap.iterator* CreateIterator(Standard.NativeMap* map, Standard.NativeMap.iterator* iter)
	{
		*(int*)((nint)iter + 4) = *(int*)((nint)map + 24);
		*(int*)iter = *(int*)map;
		return iter;
	}

	internal static unsafe Standard.NativeVector.wm* CreateConstIteratorFrom(Standard.NativeVector* vector, Standard.NativeVector.wm* _Result)
	{
		*(int*)((nint)_Result + 4) = *(int*)((nint)vector + 20);
		*(int*)_Result = *(int*)vector;
		return _Result;
	}

	internal static unsafe Standard.NativeVector.wm* ResetWmIterator(Standard.NativeVector.wm* iterator)
	{
		*(int*)iterator = 0;
		*(int*)((nint)iterator + 4) = 0;
		return iterator;
	}

	/// <summary>
	/// Uses the same container check and position comparison as IteratorNotEquals.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsNotEqualWl(Standard.NativeVector.NativeVectorIterator* iterator, Standard.NativeVector.NativeVectorIterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		int hasContainer;
		if (container == 0)
		{
			hasContainer = 0;
		}
		else
		{
			hasContainer = 1;
		}
		if (((byte)hasContainer == 0) | ((int)container != *(int*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// Uses the set's word 0 as the container and its word 20 as the position.
	/// </summary>
	internal static unsafe Standard.NativeSet.NativeSetHeader* CreateReverseIterator(Standard.NativeSet* set, Standard.NativeSet.NativeSetHeader* _Temp)
	{
		*(int*)((nint)_Temp + 4) = *(int*)((nint)set + 20);
		*(int*)_Temp = *(int*)set;
		return _Temp;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreReverseIteratorsNotEqual(Standard.NativeSet.NativeSetHeader* iterator, Standard.NativeSet.NativeSetHeader* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		int hasContainer;
		if (container == 0)
		{
			hasContainer = 0;
		}
		else
		{
			hasContainer = 1;
		}
		if (((byte)hasContainer == 0) | ((int)container != *(int*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreConstIteratorsNotEqual2(Standard.NativeMap.const_iterator* iterator, Standard.NativeMap.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		int hasContainer;
		if (container == 0)
		{
			hasContainer = 0;
		}
		else
		{
			hasContainer = 1;
		}
		if (((byte)hasContainer == 0) | ((int)container != *(int*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
	}

	internal static unsafe void FreeHandleWv(Standard.wv* handle)
	{
		delete((void*)(*(int*)handle));
	}

	internal static unsafe void FreeHandleXb(Standard.NativeVectorHandle* handle)
	{
		delete((void*)(*(int*)handle));
	}

	/// <summary>
	/// In this node layout, bytes 0 and 8 hold links, the component value starts at byte 12 and a
	/// flag sits at byte 69.
	/// </summary>
	internal static unsafe sbyte* GetNodeFlag(Standard.xc._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 69);
	}

	internal static unsafe Standard.ListId* GetNodeComponent(Standard.xc._Node* _Pnode)
	{
		return (Standard.ListId*)((nint)_Pnode + 12);
	}

	internal static unsafe Standard.xc._Node** GetNodeLeftPtr(Standard.xc._Node* _Pnode)
	{
		return (Standard.xc._Node**)_Pnode;
	}

	internal static unsafe Standard.xc._Node** GetNodeRightPtr(Standard.xc._Node* _Pnode)
	{
		return (Standard.xc._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Reads the head pointer at byte 24 of the map and returns the address of the head's slot at
	/// byte 4.
	/// </summary>
	internal static unsafe Standard.xc._Node** GetTreeRootLink(Standard.NativeMap* map)
	{
		return (Standard.xc._Node**)(*(int*)((nint)map + 24) + 4);
	}
}
