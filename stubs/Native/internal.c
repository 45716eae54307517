/*
 * Stand-in for the native iOS code that Unity links into the player and the game reaches through
 * [DllImport("__Internal")]: the store plug-in (_InitStore, _Buy, _Restore) and Game Center
 * (_CheckGameCenter, _ShowAchievement, _reportScoreToLeaderboard, _reportCompletionToAchievement).
 * Each call prints one line. The store answers as a device with no paid purchase: a buy sends DoFail
 * and a restore DoRestoreFail to the BillingManager object through UnitySendMessage, which hands the
 * message to the callback the game's side registers (stubs/Plugins/Native/InternalLibrary.cs).
 * Only a test's own call to StoreStandIn_SetPaid makes the store answer paid.
 */
#include <stdarg.h>
#include <stdio.h>

typedef void (*send_message_fn)(const char *objectName, const char *method, const char *arg);

static send_message_fn send_message;
static int paid;

static void say(const char *format, ...)
{
	va_list args;
	va_start(args, format);
	printf("Native: ");
	vprintf(format, args);
	printf("\n");
	fflush(stdout);
	va_end(args);
}

void UnitySendMessage_SetCallback(send_message_fn callback)
{
	send_message = callback;
}

void UnitySendMessage(const char *objectName, const char *method, const char *arg)
{
	say("UnitySendMessage %s.%s(%s)", objectName, method, arg);
	if (send_message)
		send_message(objectName, method, arg);
}

void StoreStandIn_SetPaid(int value)
{
	paid = value;
}

void _InitStore(void)
{
	say("store init");
}

void _Buy(const char *productID, const char *uid)
{
	say("store buy %s for %s", productID, uid);
	UnitySendMessage("BillingManager", paid ? "DoSuccess" : "DoFail", "");
}

void _Restore(const char *productID)
{
	say("store restore %s", productID);
	UnitySendMessage("BillingManager", paid ? "DoRestoreSuccess" : "DoRestoreFail", "");
}

void _CheckGameCenter(void)
{
	say("Game Center check");
}

void _ShowAchievement(void)
{
	say("Game Center show achievements");
}

void _reportScoreToLeaderboard(const char *gameCenterName, int score)
{
	say("Game Center score %d to %s", score, gameCenterName);
}

void _reportCompletionToAchievement(const char *achieveName, float point, int finish)
{
	say("Game Center achievement %s at %.1f%%, finish %d", achieveName, point, finish);
}
