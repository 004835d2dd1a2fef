/*
 * Wraps five kinds of native pointers in small C# classes, so they can be passed around as typed
 * objects and handed back to native calls as HandleRef values. Each class stores one HandleRef,
 * set once by a constructor, and nothing here frees the native memory it points to. Callers turn
 * an object back into a handle with getCPtr or swigRelease. Both return a zero handle for a null
 * object, so a null wrapper reaches native code as a null pointer.
 */
namespace Unity.Services.Bellelia {

using System;
using System.Runtime.InteropServices;

internal class SWIGTYPE_p_time_t {
  /// <summary>
  /// Pairing this object with the pointer keeps the wrapper from being collected while a platform
  /// invoke call that receives the handle is running.
  /// </summary>
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_time_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A subclass built this way holds a zero handle with no wrapper object, the same value getCPtr
  /// returns for null.
  /// </summary>
  protected SWIGTYPE_p_time_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_time_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Returns exactly what getCPtr returns, and the stored handle is left unchanged, so the object
  /// still refers to the same native pointer afterwards.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_time_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
internal class SWIGTYPE_p_void {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_void(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_void() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_void obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
internal class SWIGTYPE_p_vx_noise_suppression_level {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_vx_noise_suppression_level(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_vx_noise_suppression_level() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_vx_noise_suppression_level obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_vx_noise_suppression_level obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
internal class SWIGTYPE_p_vx_participant_diagnostic_state_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_vx_participant_diagnostic_state_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_vx_participant_diagnostic_state_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_vx_participant_diagnostic_state_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  internal static HandleRef swigRelease(SWIGTYPE_p_vx_participant_diagnostic_state_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
internal class SWIGTYPE_p_vx_tts_utterance_impl {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_vx_tts_utterance_impl(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_vx_tts_utterance_impl() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_vx_tts_utterance_impl obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// As in the classes above, this returns a zero handle for null, and otherwise the stored handle
  /// without clearing it.
  /// </summary>
  internal static HandleRef swigRelease(SWIGTYPE_p_vx_tts_utterance_impl obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
}
