/*
 * Stand-in for the two Windows INI functions of kernel32.dll that IniFileController calls,
 * built as libkernel32.so for Mono off Windows (each program's App.config maps kernel32.dll
 * to it). Sections and keys are matched without regard to case, as Windows does.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Reads the whole file into a NUL-terminated buffer; NULL when it cannot be read. */
static char *read_file(const char *fileName)
{
    FILE *file = fopen(fileName, "rb");
    if (file == NULL)
        return NULL;
    fseek(file, 0, SEEK_END);
    long size = ftell(file);
    fseek(file, 0, SEEK_SET);
    char *text = malloc(size + 1);
    size = (long)fread(text, 1, size, file);
    text[size] = '\0';
    fclose(file);
    return text;
}

/* The next line at *cursor, without its line break, or NULL after the last one; blank lines
   count. */
static char *next_line(char **cursor)
{
    char *line = *cursor;
    if (line == NULL || *line == '\0')
        return NULL;
    char *end = strchr(line, '\n');
    *cursor = end != NULL ? end + 1 : line + strlen(line);
    if (end != NULL)
        *end = '\0';
    if (end != NULL && end > line && end[-1] == '\r')
        end[-1] = '\0';
    return line;
}

/* Trims white space on both sides of the line. */
static char *trim(char *line)
{
    while (isspace((unsigned char)*line))
        line++;
    char *end = line + strlen(line);
    while (end > line && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return line;
}

/* The section name when the trimmed line is "[name]", else NULL. */
static char *section_name(char *line)
{
    size_t length = strlen(line);
    if (length < 2 || line[0] != '[' || line[length - 1] != ']')
        return NULL;
    line[length - 1] = '\0';
    return trim(line + 1);
}

/* The value when the trimmed line is "key=value" for the given key, else NULL. */
static char *key_value(char *line, const char *keyName)
{
    char *equals = strchr(line, '=');
    if (equals == NULL)
        return NULL;
    *equals = '\0';
    char *value = strcasecmp(trim(line), keyName) == 0 ? trim(equals + 1) : NULL;
    *equals = '=';
    return value;
}

unsigned int GetPrivateProfileString(const char *appName, const char *keyName, const char *defaultValue,
                                     char *returnedString, unsigned int size, const char *fileName)
{
    const char *found = defaultValue != NULL ? defaultValue : "";
    char *text = read_file(fileName), *cursor = text, *line;
    int inSection = 0;

    while ((line = next_line(&cursor)) != NULL)
    {
        char *name = section_name(trim(line));
        if (name != NULL)
        {
            inSection = strcasecmp(name, appName) == 0;
            continue;
        }
        char *value = inSection ? key_value(line, keyName) : NULL;
        if (value != NULL)
        {
            found = value;
            break;
        }
    }

    unsigned int length = 0;
    if (size > 0)
    {
        length = strlen(found) < size ? (unsigned int)strlen(found) : size - 1;
        memcpy(returnedString, found, length);
        returnedString[length] = '\0';
    }
    free(text);
    return length;
}

int WritePrivateProfileString(const char *appName, const char *keyName, const char *value, const char *fileName)
{
    char *text = read_file(fileName), *cursor = text, *line;
    FILE *file = fopen(fileName, "wb");
    if (file == NULL)
    {
        free(text);
        return 0;
    }

    /* Every line is kept as it was, except the key's own line, which takes the new value; the
       key goes at the end of its section when it is missing, and the section at the end of the
       file when that is missing too. */
    int inSection = 0, written = 0;
    while ((line = next_line(&cursor)) != NULL)
    {
        char original[strlen(line) + 1];
        strcpy(original, line);
        char *name = section_name(trim(line));
        if (name != NULL)
        {
            if (inSection && !written)
                written = fprintf(file, "%s=%s\n", keyName, value) > 0;
            inSection = strcasecmp(name, appName) == 0;
        }
        else if (inSection && !written && key_value(line, keyName) != NULL)
        {
            written = fprintf(file, "%s=%s\n", keyName, value) > 0;
            continue;
        }
        fprintf(file, "%s\n", original);
    }
    if (!written)
    {
        if (!inSection)
            fprintf(file, "[%s]\n", appName);
        fprintf(file, "%s=%s\n", keyName, value);
    }

    fclose(file);
    free(text);
    return 1;
}
