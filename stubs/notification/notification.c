/* Stand-in for the native notification centre (outside code) behind DllImport("__Internal"): keeps the
   scheduled notifications and the badge number and prints each change. Built as lib__Internal.so. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

struct notification {
    char *message;
    float delay;
};

static struct notification *scheduled;
static int count;
static int badge;

void _sendNotification(const char *msg, float time)
{
    scheduled = realloc(scheduled, (count + 1) * sizeof *scheduled);
    scheduled[count].message = strdup(msg);
    scheduled[count].delay = time;
    count++;
    printf("[notification] scheduled in %gs: %s\n", time, msg);
    fflush(stdout);
}

void _clearNotification(void)
{
    int cleared = count;
    for (int i = 0; i < count; i++)
        free(scheduled[i].message);
    count = 0;
    printf("[notification] cleared %d\n", cleared);
    fflush(stdout);
}

void _numberNotification(int number)
{
    badge = number;
    printf("[notification] badge %d\n", badge);
    fflush(stdout);
}
