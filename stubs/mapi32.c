/*
 * Stand-in for MAPI32.DLL, the Simple MAPI library that a mail client installs on Windows.
 * It is not a mail client: it holds only the functions that the library calls.
 *   MAPISendMail   writes each message to a new file in the folder named by MAPI_OUTBOX
 *                  (the current folder where it is unset); it shows no compose window.
 *   MAPIAddress    shows no address book: it says so on standard error and returns no recipient.
 *   MAPIFreeBuffer frees what it is given.
 * Built by Library.csproj into libMAPI32.DLL.so, where Mono looks for DllImport("MAPI32.DLL").
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_DIALOG 0x00000008

typedef struct
{
    uint32_t ulReserved;
    uint32_t ulRecipClass;
    char *lpszName;
    char *lpszAddress;
    uint32_t ulEIDSize;
    void *lpEntryID;
} MapiRecipDesc;

typedef struct
{
    uint32_t ulReserved;
    uint32_t flFlags;
    uint32_t nPosition;
    char *lpszPathName;
    char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct
{
    uint32_t ulReserved;
    char *lpszSubject;
    char *lpszNoteText;
    char *lpszMessageType;
    char *lpszDateReceived;
    char *lpszConversationID;
    uint32_t flFlags;
    MapiRecipDesc *lpOriginator;
    uint32_t nRecipCount;
    MapiRecipDesc *lpRecips;
    uint32_t nFileCount;
    MapiFileDesc *lpFiles;
} MapiMessage;

static const char *text(const char *s)
{
    return s ? s : "";
}

static void write_recip(FILE *out, const char *field, const MapiRecipDesc *recip)
{
    fprintf(out, "%s: %s <%s>\n", field, text(recip->lpszName), text(recip->lpszAddress));
}

uint32_t MAPISendMail(uintptr_t lhSession, uintptr_t ulUIParam, MapiMessage *lpMessage,
                      uint32_t flFlags, uint32_t ulReserved)
{
    struct stat st;
    uint32_t i;
    for (i = 0; i < lpMessage->nFileCount; i++)
    {
        if (stat(text(lpMessage->lpFiles[i].lpszPathName), &st) != 0)
            return MAPI_E_ATTACHMENT_NOT_FOUND;
    }

    const char *outbox = getenv("MAPI_OUTBOX");
    char path[4096];
    snprintf(path, sizeof path, "%s/message-XXXXXX.txt", outbox && *outbox ? outbox : ".");
    int fd = mkstemps(path, 4);
    FILE *out = fd < 0 ? NULL : fdopen(fd, "w");
    if (!out)
        return MAPI_E_FAILURE;

    if (lpMessage->lpOriginator)
        write_recip(out, "From", lpMessage->lpOriginator);
    for (i = 0; i < lpMessage->nRecipCount; i++)
        write_recip(out, "To", &lpMessage->lpRecips[i]);
    fprintf(out, "Subject: %s\n", text(lpMessage->lpszSubject));
    for (i = 0; i < lpMessage->nFileCount; i++)
    {
        stat(lpMessage->lpFiles[i].lpszPathName, &st);
        fprintf(out, "Attachment: %s (%s, %lld bytes)\n", lpMessage->lpFiles[i].lpszPathName,
                text(lpMessage->lpFiles[i].lpszFileName), (long long)st.st_size);
    }
    fprintf(out, "Dialog: %s\n\n%s\n", (flFlags & MAPI_DIALOG) ? "yes" : "no", text(lpMessage->lpszNoteText));
    fclose(out);
    return SUCCESS_SUCCESS;
}

uint32_t MAPIAddress(uintptr_t lhSession, uintptr_t ulUIParam, char *lpszCaption, uint32_t nEditFields,
                     char *lpszLabels, uint32_t nRecips, MapiRecipDesc *lpRecips, uint32_t flFlags,
                     uint32_t ulReserved, uint32_t *lpnNewRecips, MapiRecipDesc **lppNewRecips)
{
    fprintf(stderr, "MAPIAddress: the MAPI32 stand-in has no address book to show; no recipient chosen\n");
    *lpnNewRecips = 0;
    *lppNewRecips = NULL;
    return SUCCESS_SUCCESS;
}

uint32_t MAPIFreeBuffer(void *pv)
{
    free(pv);
    return SUCCESS_SUCCESS;
}
