/*
 * Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, which IniFile
 * calls by DllImport("kernel32"). Mono on Linux has no kernel32; the build compiles this file into
 * libkernel32.so beside the exe, where Mono finds it. It reads and writes plain ini files:
 * [section] lines and key=value lines, section and key names compared without regard to case.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Cuts the spaces off both ends of s, in place. */
static char *trim(char *s)
{
	char *end;
	while (isspace((unsigned char)*s))
		s++;
	end = s + strlen(s);
	while (end > s && isspace((unsigned char)end[-1]))
		*--end = '\0';
	return s;
}

/* The name of a [section] line, or NULL when the line is none. */
static char *section_of(char *line)
{
	char *s = trim(line), *end;
	if (*s != '[' || (end = strchr(s, ']')) == NULL)
		return NULL;
	*end = '\0';
	return trim(s + 1);
}

/* Splits a key=value line; returns the key, or NULL when the line has no '='. */
static char *key_of(char *line, char **value)
{
	char *eq = strchr(line, '=');
	if (eq == NULL)
		return NULL;
	*eq = '\0';
	*value = trim(eq + 1);
	return trim(line);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
	char line[4096], copy[4096], *name, *value;
	const char *found = def ? def : "";
	int in_section = 0, n;
	FILE *f = fopen(filePath, "r");

	if (f != NULL) {
		while (fgets(line, sizeof line, f) != NULL) {
			strcpy(copy, line);
			if ((name = section_of(copy)) != NULL) {
				in_section = strcasecmp(name, section) == 0;
				continue;
			}
			if (in_section && (name = key_of(line, &value)) != NULL && strcasecmp(name, key) == 0) {
				found = value;
				break;
			}
		}
	}
	if (size <= 0) {
		n = 0;
	} else {
		n = (int)strlen(found);
		if (n > size - 1)
			n = size - 1;
		memcpy(retVal, found, n);
		retVal[n] = '\0';
	}
	if (f != NULL)
		fclose(f);
	return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
	char line[4096], copy[4096], *name, *value;
	char *text = NULL;
	size_t length = 0;
	int in_section = 0, seen_section = 0, written = 0;
	FILE *f = fopen(filePath, "r");
	FILE *out;

	/* The whole file is read first, since it is written again in place. */
	if (f != NULL) {
		while (fgets(line, sizeof line, f) != NULL) {
			size_t n = strlen(line);
			text = realloc(text, length + n + 1);
			memcpy(text + length, line, n + 1);
			length += n;
		}
		fclose(f);
	}
	if ((out = fopen(filePath, "w")) == NULL) {
		free(text);
		return 0;
	}
	for (char *p = text; p != NULL && *p != '\0';) {
		char *next = strchr(p, '\n');
		size_t n = next ? (size_t)(next - p + 1) : strlen(p);
		if (n >= sizeof line)
			n = sizeof line - 1;
		memcpy(line, p, n);
		line[n] = '\0';
		p += n;
		strcpy(copy, line);
		if ((name = section_of(copy)) != NULL) {
			/* Leaving the section without the key: it goes at the section's end. */
			if (in_section && !written) {
				fprintf(out, "%s=%s\n", key, val);
				written = 1;
			}
			in_section = strcasecmp(name, section) == 0;
			seen_section |= in_section;
		} else if (in_section && !written) {
			strcpy(copy, line);
			if ((name = key_of(copy, &value)) != NULL && strcasecmp(name, key) == 0) {
				fprintf(out, "%s=%s\n", key, val);
				written = 1;
				continue;
			}
		}
		fputs(line, out);
		if (line[0] != '\0' && line[strlen(line) - 1] != '\n')
			fputc('\n', out);
	}
	if (!written) {
		if (!seen_section)
			fprintf(out, "[%s]\n", section);
		fprintf(out, "%s=%s\n", key, val);
	}
	free(text);
	fclose(out);
	return 1;
}
