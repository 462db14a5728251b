using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace App.Core
{
	internal sealed partial class BigMath
	{
		internal sealed partial class ExportState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public ExportState()
			{
				IsCompleted = true;
				IsStarted = true;
				Label = "";
				SecondaryText = "";
				Prefix = "";
				rh5h2arrCT = "";
				IsEnabled = true;
				Description = "";
				IsVisible = true;
				IsReadOnly3 = true;
				IsDirty = true;
				IsLocked = true;
				IsSelected = true;
				IsExpanded = true;
				RetryLimit = 9;
				IsInitialized = true;
				FirstValue = "";
				UdchKKfG0c = "";
				BufferText = DecodeString(46922);
				IsVerified = true;
				IsSaved = true;
				IsClosed = true;
				Handler = new DataSource();
				Caption = "";
				Header = "";
				Footer = "";
				LastValue = "";
				Placeholder = "";
				Alias = "";
				Content = DecodeString(47044);
				Encoding = DecodeString(47148);
				IsHidden = true;
				IsActive = true;
				IsPinned = true;
				IsCanceled = true;
				IsRunning = true;
				CreatedAt = GetTimestamp();
				Message = "";
				Active = true;
				IsOpen = true;
				IsReadOnly2 = true;
				Priority = 5;
				Index = -1;
				Width = 14;
				Height = 10;
				RetryCount = 10;
				Attempts = 5;
				IsEmpty = true;
				Name = DecodeString(47218);
				Key = "";
				IsBordered = true;
				IsTransparent = true;
				IsBold = true;
				Icon = DecodeString(47244);
				Tag = DecodeString(47428);
				Version = DecodeString(48072);
				Path = DecodeString(48342);
				Data = DecodeString(48686);
				Body = DecodeString(49080);
				BorderColor = GetDefaultBorderColor();
				BackColor = Color.FromArgb(157, 211, 252);
				IsDefault = true;
				Buffer = new byte[0];
				Options = new ReportDocument();
				Label2 = DecodeString(49254);
				CreatedOn = GetTimestamp();
				Level = 1;
				Cache = new Hashtable();
				Checksum = new byte[0];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ReleaseHandler()
			{
				if (Handler != null && GetHandlerResource(Handler) != null)
				{
					ReleaseResource(GetHandlerResource(Handler));
				}
			}
		}
	}
}
