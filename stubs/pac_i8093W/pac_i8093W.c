/*
 * Stand-in for pac_i8093W.dll, ICP DAS's driver of the I-8093W 3-axis encoder module.
 * The driver and the module are a device that can't be had here: this plain stand-in keeps
 * each slot's registers in memory so that the pac8093WNet wrapper can run. No pulse ever
 * reaches it, so frequency, lines, index and latched positions stay 0.
 * Slots 0 to 7, channels 0 to 2; every call that returns a code returns 0 on success.
 */
#include <string.h>

#define SLOTS 8
#define CHANNELS 3
#define FAIL -1

typedef struct
{
    int mode, xor_value, preset, encoder, filter, index_latch_enable;
    unsigned char ex_trig_mode, pre_trigger_steps, trigger_out;
    unsigned int first_trig_position, trig_distance;
} Channel;

typedef struct
{
    int up;
    unsigned char ex_signal;
    Channel channels[CHANNELS];
} Slot;

static Slot slots[SLOTS];

/* The slot when it is in range and Init has brought it up, else NULL. */
static Slot *slot_up(int slot)
{
    return slot >= 0 && slot < SLOTS && slots[slot].up ? &slots[slot] : NULL;
}

static Channel *channel(int slot, int ch)
{
    Slot *s = slot_up(slot);
    return s && ch >= 0 && ch < CHANNELS ? &s->channels[ch] : NULL;
}

short pac_i8093W_GetLibVersion(void)
{
    return 0x0100;
}

void pac_i8093W_GetLibDate(unsigned char *libDate)
{
    strcpy((char *)libDate, "2026-12-10");
}

short pac_i8093W_Init(int slot)
{
    if (slot < 0 || slot >= SLOTS)
        return FAIL;
    memset(&slots[slot], 0, sizeof slots[slot]);
    slots[slot].up = 1;
    return 0;
}

short pac_i8093W_GetFirmwareVersion(int slot)
{
    return slot_up(slot) ? 0x0100 : FAIL;
}

/* A register that a Set call writes and its Get call reads back, per slot and channel. */
#define REGISTER(Ret, Type, field, SetName, GetName) \
    Ret SetName(int slot, int ch, Type value) \
    { \
        Channel *c = channel(slot, ch); \
        if (!c) \
            return FAIL; \
        c->field = value; \
        return 0; \
    } \
    Ret GetName(int slot, int ch, Type *value) \
    { \
        Channel *c = channel(slot, ch); \
        if (!c) \
            return FAIL; \
        *value = c->field; \
        return 0; \
    }

REGISTER(short, int, mode, pac_i8093W_SetMode, pac_i8093W_GetMode)
REGISTER(short, int, xor_value, pac_i8093W_SetXOR, pac_i8093W_GetXOR)
REGISTER(short, int, preset, pac_i8093W_SetPresetValue, pac_i8093W_GetPresetValue)
REGISTER(int, int, filter, pac_i8093W_SetLowPassFilter, pac_i8093W_GetLowPassFilter)
REGISTER(int, unsigned char, ex_trig_mode, pac_i8093W_SetExTrigMode, pac_i8093W_GetExTrigMode)
REGISTER(int, unsigned int, first_trig_position, pac_i8093W_SetFirstTrigPosition, pac_i8093W_GetFirstTrigPosition)
REGISTER(int, unsigned int, trig_distance, pac_i8093W_SetTrigDistance, pac_i8093W_GetTrigDistance)
REGISTER(int, unsigned char, pre_trigger_steps, pac_i8093W_SetPreTriggerSteps, pac_i8093W_GetPreTriggerSteps)
REGISTER(int, unsigned char, trigger_out, pac_i8093W_ConfigTriggerOut, pac_i8093W_GetTriggerOutConfig)

/* A read of what only a pulse would change: 0 into each output given. */
static int read_zero(int slot, int ch, int *a, int *b, int *c)
{
    if (!channel(slot, ch))
        return FAIL;
    *a = 0;
    if (b)
        *b = 0;
    if (c)
        *c = 0;
    return 0;
}

short pac_i8093W_GetLineStatus(int slot, int ch, int *a_status, int *b_status, int *c_status)
{
    return read_zero(slot, ch, a_status, b_status, c_status);
}

short pac_i8093W_GetIndex(int slot, int ch, int *c_index)
{
    return read_zero(slot, ch, c_index, NULL, NULL);
}

short pac_i8093W_ReadFreq(int slot, int ch, float *freq)
{
    if (!channel(slot, ch))
        return FAIL;
    *freq = 0;
    return 0;
}

int pac_i8093W_ReadIndexLatchedPosition(int slot, int ch, int *data32)
{
    return read_zero(slot, ch, data32, NULL, NULL);
}

int pac_i8093W_ReadExTrigLatchedPosition(int slot, int ch, int *data32)
{
    return read_zero(slot, ch, data32, NULL, NULL);
}

short pac_i8093W_Read32BitEncoder(int slot, int ch, int *encoderValue)
{
    Channel *c = channel(slot, ch);
    if (!c)
        return FAIL;
    *encoderValue = c->encoder;
    return 0;
}

/* Loads the channel's preset into its counter. */
short pac_i8093W_ResetEncoder(int slot, int ch)
{
    Channel *c = channel(slot, ch);
    if (!c)
        return FAIL;
    c->encoder = c->preset;
    return 0;
}

short pac_i8093W_SetIndexLatchStatus(int slot, int ch, int status)
{
    Channel *c = channel(slot, ch);
    if (!c)
        return FAIL;
    c->index_latch_enable = status;
    return 0;
}

short pac_i8093W_GetIndexLatchStatus(int slot, int ch, int *latched, int *status)
{
    Channel *c = channel(slot, ch);
    if (!c)
        return FAIL;
    *latched = 0;
    *status = c->index_latch_enable;
    return 0;
}

/* Nothing latches without a pulse, so there is no flag to clear. */
short pac_i8093W_ClearLatchedIndex(int slot, int ch)
{
    return channel(slot, ch) ? 0 : FAIL;
}

int pac_i8093W_SetExSignal(int slot, unsigned char edge)
{
    Slot *s = slot_up(slot);
    if (!s)
        return FAIL;
    s->ex_signal = edge;
    return 0;
}

int pac_i8093W_GetExSignal(int slot, unsigned char *edge)
{
    Slot *s = slot_up(slot);
    if (!s)
        return FAIL;
    *edge = s->ex_signal;
    return 0;
}

/* With no pulse no trigger fires, so the next trigger position is the first one. */
int pac_i8093W_ReadNextPosition(int slot, int ch, unsigned int *data32)
{
    Channel *c = channel(slot, ch);
    if (!c)
        return FAIL;
    *data32 = c->first_trig_position;
    return 0;
}

int pac_i8093W_ClearNextPosition(int slot, int ch)
{
    return channel(slot, ch) ? 0 : FAIL;
}
