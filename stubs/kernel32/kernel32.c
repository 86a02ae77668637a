/*
 * Stand-in for the kernel32.dll calls that the two programs make, for machines without Windows.
 * Built by kernel32.targets with gcc into libkernel32.so beside each program.
 * - CreateFile, WriteFile, CloseHandle (IniFile.Flush): plain file work on POSIX descriptors.
 *   The path arrives as UTF-8 (CharSet.Auto under Mono).
 * - GetPrivateProfileString, WritePrivateProfileString (the simulator): INI work on the file.
 *   Strings arrive as UTF-16 (CharSet.Unicode). A file that starts with a UTF-16LE BOM is read
 *   and written as UTF-16, any other as UTF-8. Sections and keys match ignoring ASCII case.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef uint16_t wchar16;

/* ---- CreateFile / WriteFile / CloseHandle ---- */

intptr_t CreateFile( const char *path, uint32_t access, uint32_t share, void *security, int32_t disposition, uint32_t flags, void *templateFile )
{
	/* The disposition numbers of Win32 and of FileMode are the same for 1 to 5. */
	static const int modes[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
	int canRead  = ( access & ( 0x80000000u | 1u ) ) != 0;	/* GENERIC_READ, FILE_READ_DATA */
	int canWrite = ( access & ( 0x40000000u | 2u ) ) != 0;	/* GENERIC_WRITE, FILE_WRITE_DATA */
	int oflag = canWrite ? ( canRead ? O_RDWR : O_WRONLY ) : O_RDONLY;

	if ( disposition < 1 || disposition > 5 ) {
		return -1;
	}
	oflag |= modes[ disposition ];
	if ( flags & 0x80000000u ) {
		oflag |= O_SYNC;	/* FILE_FLAG_WRITE_THROUGH */
	}
	return open( path, oflag, 0666 );	/* -1 is INVALID_HANDLE_VALUE */
}

int WriteFile( intptr_t handle, const uint8_t *buffer, uint32_t count, uint32_t *written, void *overlapped )
{
	uint32_t total = 0;

	while ( total < count ) {
		ssize_t n = write( ( int )handle, buffer + total, count - total );
		if ( n <= 0 ) {
			break;
		}
		total += ( uint32_t )n;
	}
	if ( written ) {
		*written = total;
	}
	return total == count;
}

int CloseHandle( intptr_t handle )
{
	return close( ( int )handle ) == 0;
}

/* ---- UTF-16 text ---- */

struct text {
	wchar16 *p;
	size_t	 n, cap;
};

static void put( struct text *t, const wchar16 *s, size_t n )
{
	if ( t->n + n > t->cap ) {
		t->cap = ( t->n + n ) * 2 + 16;
		t->p = realloc( t->p, t->cap * sizeof( wchar16 ) );
	}
	memcpy( t->p + t->n, s, n * sizeof( wchar16 ) );
	t->n += n;
}

static size_t length16( const wchar16 *s )
{
	size_t n = 0;
	while ( s[ n ] ) {
		++n;
	}
	return n;
}

/* UTF-16 to UTF-8; the caller frees the result. */
static char *toUtf8( const wchar16 *s, size_t n, size_t *outLength )
{
	char  *out = malloc( n * 3 + 1 );
	size_t o = 0;

	for ( size_t i = 0; i < n; ++i ) {
		uint32_t c = s[ i ];
		if ( c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[ i + 1 ] >= 0xDC00 && s[ i + 1 ] < 0xE000 ) {
			c = 0x10000 + ( ( c - 0xD800 ) << 10 ) + ( s[ ++i ] - 0xDC00 );
		}
		if ( c < 0x80 ) {
			out[ o++ ] = ( char )c;
		} else if ( c < 0x800 ) {
			out[ o++ ] = ( char )( 0xC0 | ( c >> 6 ) );
			out[ o++ ] = ( char )( 0x80 | ( c & 0x3F ) );
		} else if ( c < 0x10000 ) {
			out[ o++ ] = ( char )( 0xE0 | ( c >> 12 ) );
			out[ o++ ] = ( char )( 0x80 | ( ( c >> 6 ) & 0x3F ) );
			out[ o++ ] = ( char )( 0x80 | ( c & 0x3F ) );
		} else {
			out[ o++ ] = ( char )( 0xF0 | ( c >> 18 ) );
			out[ o++ ] = ( char )( 0x80 | ( ( c >> 12 ) & 0x3F ) );
			out[ o++ ] = ( char )( 0x80 | ( ( c >> 6 ) & 0x3F ) );
			out[ o++ ] = ( char )( 0x80 | ( c & 0x3F ) );
		}
	}
	out[ o ] = '\0';
	if ( outLength ) {
		*outLength = o;
	}
	return out;
}

/* Reads the whole file as UTF-16; a missing file gives an empty text. */
static struct text load( const char *path, int *utf16 )
{
	struct text t = { NULL, 0, 0 };
	FILE	   *fp = fopen( path, "rb" );
	uint8_t    *b = NULL;
	size_t		n = 0;

	*utf16 = 0;
	if ( fp ) {
		fseek( fp, 0, SEEK_END );
		n = ( size_t )ftell( fp );
		fseek( fp, 0, SEEK_SET );
		b = malloc( n + 1 );
		n = fread( b, 1, n, fp );
		fclose( fp );
	}
	if ( n >= 2 && b[ 0 ] == 0xFF && b[ 1 ] == 0xFE ) {
		*utf16 = 1;
		for ( size_t i = 2; i + 1 < n; i += 2 ) {
			wchar16 c = ( wchar16 )( b[ i ] | ( b[ i + 1 ] << 8 ) );
			put( &t, &c, 1 );
		}
	} else {
		for ( size_t i = 0; i < n; ) {
			uint32_t c = b[ i ];
			int		 extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
			c &= extra ? 0x3F >> extra : 0xFF;
			for ( ++i; extra > 0 && i < n; --extra, ++i ) {
				c = ( c << 6 ) | ( b[ i ] & 0x3F );
			}
			if ( c >= 0x10000 ) {
				wchar16 pair[ 2 ] = { ( wchar16 )( 0xD800 + ( ( c - 0x10000 ) >> 10 ) ), ( wchar16 )( 0xDC00 + ( ( c - 0x10000 ) & 0x3FF ) ) };
				put( &t, pair, 2 );
			} else {
				wchar16 c16 = ( wchar16 )c;
				put( &t, &c16, 1 );
			}
		}
	}
	free( b );
	return t;
}

static int save( const char *path, const struct text *t, int utf16 )
{
	FILE *fp = fopen( path, "wb" );	/* fails where the folder does not exist */
	int	  ok;

	if ( ! fp ) {
		return 0;
	}
	if ( utf16 ) {
		ok = fwrite( "\xFF\xFE", 1, 2, fp ) == 2;
		for ( size_t i = 0; i < t->n; ++i ) {
			uint8_t b[ 2 ] = { ( uint8_t )( t->p[ i ] & 0xFF ), ( uint8_t )( t->p[ i ] >> 8 ) };
			ok = ok && fwrite( b, 1, 2, fp ) == 2;
		}
	} else {
		size_t n;
		char  *s = toUtf8( t->p, t->n, &n );
		ok = fwrite( s, 1, n, fp ) == n;
		free( s );
	}
	return ( fclose( fp ) == 0 ) && ok;
}

/* ---- INI lookup ---- */

static int isSpace( wchar16 c )
{
	return c == ' ' || c == '\t' || c == '\r';
}

static void trim( const wchar16 *p, size_t *start, size_t *end )
{
	while ( *start < *end && isSpace( p[ *start ] ) ) {
		++*start;
	}
	while ( *end > *start && isSpace( p[ *end - 1 ] ) ) {
		--*end;
	}
}

static int sameName( const wchar16 *p, size_t start, size_t end, const wchar16 *name )
{
	size_t n = length16( name );

	if ( end - start != n ) {
		return 0;
	}
	for ( size_t i = 0; i < n; ++i ) {
		wchar16 a = p[ start + i ], b = name[ i ];
		if ( a < 128 && b < 128 && ( a | 0x20 ) >= 'a' && ( a | 0x20 ) <= 'z' ) {
			a |= 0x20;
			b |= 0x20;
		}
		if ( a != b ) {
			return 0;
		}
	}
	return 1;
}

enum found { NO_SECTION, NO_KEY, KEY };

/*
 * Finds key in section. KEY: [*from, *to) is the key's line and [*valueStart, *valueEnd) its value.
 * NO_KEY: *from == *to is the end of the section's last line that is not blank.
 */
static enum found find( const struct text *t, const wchar16 *section, const wchar16 *key, size_t *from, size_t *to, size_t *valueStart, size_t *valueEnd )
{
	enum found result = NO_SECTION;
	int		   inSection = 0;

	for ( size_t start = 0, end; start < t->n; start = end + 1 ) {
		size_t s = start, e, eq;

		for ( end = start; end < t->n && t->p[ end ] != '\n'; ++end ) {
		}
		e = end;
		trim( t->p, &s, &e );
		if ( s < e && t->p[ s ] == '[' ) {
			size_t close = s;
			while ( close < e && t->p[ close ] != ']' ) {
				++close;
			}
			if ( inSection ) {
				break;
			}
			inSection = ( close < e ) && sameName( t->p, s + 1, close, section );
			if ( inSection ) {
				result = NO_KEY;
				*from = *to = ( end < t->n ) ? end + 1 : t->n;
			}
			continue;
		}
		if ( ! inSection || s == e ) {
			continue;
		}
		*from = *to = ( end < t->n ) ? end + 1 : t->n;
		for ( eq = s; eq < e && t->p[ eq ] != '='; ++eq ) {
		}
		if ( eq < e ) {
			size_t keyEnd = eq;
			trim( t->p, &s, &keyEnd );
			if ( sameName( t->p, s, keyEnd, key ) ) {
				*from = start;
				*to = ( end > start && t->p[ end - 1 ] == '\r' ) ? end - 1 : end;
				*valueStart = eq + 1;
				*valueEnd = e;
				trim( t->p, valueStart, valueEnd );
				return KEY;
			}
		}
	}
	return result;
}

/* ---- GetPrivateProfileString / WritePrivateProfileString ---- */

uint32_t GetPrivateProfileString( const wchar16 *section, const wchar16 *key, const wchar16 *defaultValue, wchar16 *returned, uint32_t size, const wchar16 *fileName )
{
	char	   *path = toUtf8( fileName, length16( fileName ), NULL );
	int			utf16;
	struct text t = load( path, &utf16 );
	size_t		from, to, valueStart, valueEnd;
	const wchar16 *value = defaultValue;
	size_t		n = defaultValue ? length16( defaultValue ) : 0;

	if ( find( &t, section, key, &from, &to, &valueStart, &valueEnd ) == KEY ) {
		value = t.p + valueStart;
		n = valueEnd - valueStart;
	}
	if ( size == 0 ) {
		n = 0;
	} else {
		if ( n > size - 1 ) {
			n = size - 1;
		}
		memcpy( returned, value, n * sizeof( wchar16 ) );
		returned[ n ] = 0;
	}
	free( t.p );
	free( path );
	return ( uint32_t )n;
}

int WritePrivateProfileString( const wchar16 *section, const wchar16 *key, const wchar16 *value, const wchar16 *fileName )
{
	static const wchar16 newLine[] = { '\r', '\n' }, equals = '=', open = '[', close = ']';
	char	   *path = toUtf8( fileName, length16( fileName ), NULL );
	int			utf16, ok;
	struct text t = load( path, &utf16 ), out = { NULL, 0, 0 };
	size_t		from, to, valueStart, valueEnd;
	enum found	found = find( &t, section, key, &from, &to, &valueStart, &valueEnd );

	if ( found == NO_SECTION ) {
		from = to = t.n;
	}
	put( &out, t.p, from );
	if ( found != KEY && from > 0 && t.p[ from - 1 ] != '\n' ) {
		put( &out, newLine, 2 );
	}
	if ( found == NO_SECTION ) {
		put( &out, &open, 1 );
		put( &out, section, length16( section ) );
		put( &out, &close, 1 );
		put( &out, newLine, 2 );
	}
	put( &out, key, length16( key ) );
	put( &out, &equals, 1 );
	put( &out, value, length16( value ) );
	if ( found != KEY ) {
		put( &out, newLine, 2 );
	}
	put( &out, t.p + to, t.n - to );

	ok = save( path, &out, utf16 );
	free( out.p );
	free( t.p );
	free( path );
	return ok;
}
