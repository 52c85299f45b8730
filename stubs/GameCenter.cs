// Stand-in for the Prime31 Game Center plug-in (GameCenterBinding, GameCenterManager): a plain
// sign-in service. Asking to sign in signs the player in a frame later, as the real service answers
// later, and raises playerAuthenticatedEvent; reports are kept and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class GameCenterBinding
	{
		internal static bool signedIn;
		internal static bool signingIn;
		internal static readonly SortedDictionary<string, float> reported = new SortedDictionary<string, float>(StringComparer.Ordinal);

		public static void authenticateLocalPlayer()
		{
			if(signedIn || signingIn) return;
			signingIn = true;
			Engine.Later(delegate
			{
				signedIn = true;
				Engine.Print("Game Center: player signed in");
				GameCenterManager.Authenticated();
			});
		}

		public static bool isPlayerAuthenticated() { return signedIn; }

		/// <summary>
		/// Banners are not drawn: each report is printed instead.
		/// </summary>
		public static void showCompletionBannerForAchievements()
		{
		}

		public static void reportAchievement(string achievementId, float percentComplete)
		{
			reported[achievementId] = percentComplete;
			Engine.Print("Game Center: achievement " + achievementId + " reported at " + Percent(percentComplete));
		}

		public static void showAchievements()
		{
			Engine.Print("Game Center: achievements shown: " + string.Join(", ", reported.Select(r => r.Key + " " + Percent(r.Value))));
		}

		static string Percent(float value) { return value.ToString(CultureInfo.InvariantCulture) + "%"; }
	}

	public static class GameCenterManager
	{
		public static event Action playerAuthenticatedEvent;

		internal static void Authenticated()
		{
			if(playerAuthenticatedEvent != null) playerAuthenticatedEvent();
		}

		internal static void Reset()
		{
			playerAuthenticatedEvent = null;
			GameCenterBinding.signedIn = false;
			GameCenterBinding.signingIn = false;
			GameCenterBinding.reported.Clear();
		}
	}
}
