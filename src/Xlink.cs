/*
 * A disposable type whose first constructed instance becomes the static _xlink. Disposing any
 * other instance through Dispose() also disposes _xlink. The disposed flag prevents repeated work,
 * and the finalizer path skips that step.
 */
using System;
using UnityEngine;

public class Xlink : IDisposable {
	
	private bool disposed = false;
	static IntPtr View;
	public static Xlink _xlink;
	public Xlink()
	{
		lock(this)
		{
			if (_xlink == null)
			{
				_xlink = this;
			}
		}
	}
	protected virtual void Dispose(bool disposing) {
		if (!this.disposed) {
			if (disposing) {
			
				if(_xlink != null && _xlink != this)
				{
					_xlink.Dispose(true);
				}
			}
			
			this.disposed = true;
		}
	}
	~Xlink()
	{
		Dispose (false);
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	public static void Init () {
		if(UnityEngine.Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return;
		}
		
	}

}
